/*
 * Reads the Windows version name for IDeviceInformationDetector through its own RegistryHelper,
 * which the constructor builds on the given logger. GetWindowsVersion tries DisplayVersion first
 * and falls back to ReleaseId only when that read fails or yields an empty string.
 */
using System;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Components
{
    /// <summary>
    /// Reads the Windows version name ("22H2", the names of WindowsVersion) from the registry:
    /// DisplayVersion, which Windows has since 20H2, else ReleaseId ("1909").
    /// </summary>
    public class DeviceInformationDetector : IDeviceInformationDetector
    {
        private const string CURRENT_VERSION_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        private readonly ILogger _log;
        private readonly IRegistryHelper _registryHelper;

        public DeviceInformationDetector(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _registryHelper = new RegistryHelper(_log);
        }

        public string GetWindowsVersion()
        {
            if (_registryHelper.TryGetRegistryValue<string>(CURRENT_VERSION_KEY, "DisplayVersion", null, out var version) && !string.IsNullOrEmpty(version))
            {
                return version;
            }

            _registryHelper.TryGetRegistryValue<string>(CURRENT_VERSION_KEY, "ReleaseId", null, out version);
            // The result of the ReleaseId read is ignored and only its out value is used, so a
            // missing value still ends as an empty string and never as null.
            return version ?? string.Empty;
        }
    }
}
