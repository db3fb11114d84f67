/*
 * Reads the Windows Time service's NtpServer registry value and returns only the text before its
 * first comma; a failed registry read gives null.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

public class WindowsNtpHelper : IWindowsNtpHelper
{
    #region Private Constants

    private const string REGISTRY_KEY_NAME = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\W32Time\Parameters";
    private const string REGISTRY_VALUE_NAME = "NtpServer";

    #endregion

    #region Private Fields

    private readonly ILogger _log;
    private readonly IRegistryHelper _registryHelper;

    #endregion

    #region C'tors

    public WindowsNtpHelper(ILogger logger, IRegistryHelper registryHelper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _registryHelper = registryHelper ?? throw new Exception("IRegistryHelper not initialized!");
    }

    #endregion

    #region Public Methods

    public string GetWindowsNtpServer()
    {
        _log.Info("GetWindowsNtpServer()");

        if (!_registryHelper.TryGetRegistryValue<string>(REGISTRY_KEY_NAME, REGISTRY_VALUE_NAME, string.Empty,
                out var registryValue)) return null;

        var ntpServer = Convert.ToString(registryValue);
        // The value can carry flags after a comma, so only the text before the first comma is
        // kept; for "host1,0x9 host2,0x9" the result is "host1". A value without a comma is
        // returned whole.
        if (ntpServer.Contains(","))
        {
            ntpServer = ntpServer.Substring(0, ntpServer.IndexOf(','));
        }

        return ntpServer;
    }

    #endregion
}
