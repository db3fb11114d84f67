/*
 * Reads TeamViewer installation data from the local machine registry, choosing between the native
 * key and the WOW6432Node key, and sends the client ID to the Evdanor API. The 64-bit key is used
 * when it yields a non-empty InstallationDirectory; otherwise the values come from the 32-bit key.
 * Registry reads, directory checks and API calls go through injected helpers. The API method works
 * only when the instance is built with the constructor that takes an IEvdanorApiClient2.
 */
using Microsoft.Win32;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Api;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evdanor.Helper.Helpers;

public class TeamViewerHelper : ITeamViewerHelper
{
    private const string REG_KEY_X64 = @"HKEY_LOCAL_MACHINE\SOFTWARE\TeamViewer";
    private const string REG_KEY_X86 = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\TeamViewer";

    /// <summary>
    /// Sent as remoteClientApplicationName by TrySendClientIdToApiAsync.
    /// </summary>
    public const string SB_API_REMOTE_CLIENT_PROGRAM_NAME = "TeamViewer";

    private readonly ILogger _log;
    private readonly IRegistryHelper _registryHelper;
    private readonly IFileWrapper _fileWrapper;
    private readonly IDirectoryWrapper _directoryWrapper;
    private readonly IEvdanorApiClient2 _evdanorApiClient2;

    /// <summary>
    /// Leaves the API client null, so TrySendClientIdToApiAsync returns false for instances built
    /// here; only the logger is checked for null.
    /// </summary>
    public TeamViewerHelper(
        ILogger logger,
        IRegistryHelper registryHelper,
        IFileWrapper fileWrapper,
        IDirectoryWrapper directoryWrapper
    )
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _registryHelper = registryHelper;
        _fileWrapper = fileWrapper;
        _directoryWrapper = directoryWrapper;
    }

    public TeamViewerHelper(
        ILogger logger,
        IRegistryHelper registryHelper,
        IFileWrapper fileWrapper,
        IDirectoryWrapper directoryWrapper,
        IEvdanorApiClient2 evdanorApiClient2
    )
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _registryHelper = registryHelper;
        _fileWrapper = fileWrapper;
        _directoryWrapper = directoryWrapper;
        _evdanorApiClient2 = evdanorApiClient2;
    }

    public List<DeviceInfoValue> DetectTeamViewerInformation()
    {
        _log.Info("DetectTeamViewerInformation()");

        var deviceInfoValues = new List<DeviceInfoValue>();

        long longVal;
        int intVal;
        string stringVal;
        string version;
        string installationDirectory;

        // Both reads write the same variable, so the 64-bit value, read second, decides the branch
        // below.
        _registryHelper.TryGetRegistryValue(REG_KEY_X86, "InstallationDirectory", null, out installationDirectory);
        _registryHelper.TryGetRegistryValue(REG_KEY_X64, "InstallationDirectory", null, out installationDirectory);

        // Daten von 32-Bit oder 64-Bit auswählen
        if (!string.IsNullOrEmpty(installationDirectory))
        {
            // get registry values of 64-Bit
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "Version", null, out version);
            // These reads share longVal and intVal, so each one overwrites the one before; after
            // the block longVal holds ClientID, which is the only one of them reported.
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "LastUpdateCheck", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "LastAutoUpdate", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "ClientID", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "Always_Online", 0, out intVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "Proxy_Type", 0, out intVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "ProxyAutoList", null, out stringVal);
        }
        else
        {
            // get registry values of 32-Bit
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "InstallationDirectory", null,
                out installationDirectory);
            // InstallationDirectory was read again from the 32-bit key just above, so the
            // directory check below uses that path.
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "Version", null, out version);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "LastUpdateCheck", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "LastAutoUpdate", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "ClientID", (long) 0, out longVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "Always_Online", 0, out intVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "Proxy_Type", 0, out intVal);
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "ProxyAutoList", null, out stringVal);
        }

        // The directory is reported only if it exists on disk, while Version and ClientID are
        // added in every case; for example, a ClientID of 0 is reported as "0".
        if (_directoryWrapper.Exists(installationDirectory))
        {
            deviceInfoValues.Add(new DeviceInfoValue("TeamViewer.InstallationDirectory", installationDirectory));
        }

        deviceInfoValues.Add(new DeviceInfoValue("TeamViewer.Version", version));
        deviceInfoValues.Add(new DeviceInfoValue("TeamViewer.ClientID", longVal.ToString()));

        return deviceInfoValues;
    }

    /// <summary>
    /// ClientId aus den Registry-Daten holen.
    /// </summary>
    /// <returns>true wenn ClientId groesser 0 ist. (ClientId == 0 -> TeamViewer wurde noch nicht gestartet.)</returns>
    public bool TryGetTeamViewerClientId(out string clientId)
    {
        _log.Info("TryGetTeamViewerClientId()");
        
        clientId = null;

        try
        {
            // Starts with the 32-bit key and switches to the 64-bit key when that key has a
            // non-empty InstallationDirectory, the same choice DetectTeamViewerInformation makes.
            var regKey = REG_KEY_X86;
            string installationDirectory;
            _registryHelper.TryGetRegistryValue(REG_KEY_X86, "InstallationDirectory", null,
                out installationDirectory);
            _registryHelper.TryGetRegistryValue(REG_KEY_X64, "InstallationDirectory", null,
                out installationDirectory);

            // Daten von 32-Bit oder 64-Bit auswählen
            if (!string.IsNullOrEmpty(installationDirectory))
            {
                regKey = REG_KEY_X64;
            }

            // If the read reports failure, clientId stays null; a stored value of 0 becomes "0".
            // Both lead to false below.
            if (_registryHelper.TryGetRegistryValue(regKey, "ClientID", 0, out var tmpClientId))
            {
                clientId = tmpClientId.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        // Example: ClientID 123456789 gives "123456789" and true. An exception is logged, and
        // because clientId is still null, the result is false.
        bool result = !string.IsNullOrEmpty(clientId) && clientId != "0";
        
        return result;
    }

    /// <summary>
    /// versendet die ClientId an die Evdanor-API
    /// </summary>
    /// <param name="hardwareId"></param>
    /// <param name="activationCode"></param>
    /// <param name="clientId">zu sendende ClientId -> wird an den Server versendet</param>
    /// <returns></returns>
    public async Task<bool> TrySendClientIdToApiAsync(string hardwareId, string activationCode, string clientId)
    {
        _log.Info($"TrySendClientIdToApiAsync( clientId: '{clientId}' )");

        if (_evdanorApiClient2 == null)
        {
            _log.Error("IEvdanorApiClient2 not initialized! - exiting ...");
            return false;
        }
        
        try
        {
            // A new token is fetched from hardwareId and activationCode on each call and then used
            // for the post; the API's boolean is returned as it is, and any exception becomes
            // false.
            var token = await _evdanorApiClient2.GetTokenAsync(hardwareId, activationCode);
            
            return await _evdanorApiClient2.PostRemoteClientIdAsync(
                accessToken: token,
                hardwareId: hardwareId,
                remoteClientApplicationName: SB_API_REMOTE_CLIENT_PROGRAM_NAME,
                remoteClientId: clientId
            );
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }
}
