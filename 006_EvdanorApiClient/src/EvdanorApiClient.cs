/*
 * Wraps a device-portal web API behind one client object that authenticates a device, checks for
 * updates, sends device data, queries partners, licenses and server time, and hands file uploads
 * to a separate file client. Most calls first obtain a bearer token via GetTokenAsync, cache it in
 * _token, then pass the base URL, controller suffix and token to static helper classes that
 * perform the actual requests. The base URL is rebuilt on every access from the static ApiDnsName,
 * which the ApiEnvironment setter chooses, so switching environments on one instance redirects
 * every instance. License and device-info calls skip the token and authenticate with AuthData
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Newtonsoft.Json;

using Evdanor.ApiClient.Interfaces;
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Annotations;
using Evdanor.Models.Enums;
using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Api.Exceptions;
using Evdanor.Models.Models.Api.EvdanorApiDTOs;
using Evdanor.Helper.Helpers;

using UpdateInfo = Evdanor.Models.Models.Api.UpdateInfo;
using Version = System.Version;

namespace Evdanor.ApiClient;
/// <summary>
/// Implements IEvdanorApiClient; a new instance targets the Live environment and has no token until
/// the first token-requiring call.
/// </summary>
public class EvdanorApiClient : IEvdanorApiClient
{
    private readonly ILogger _log;

    private string _apiUrl => "https://" + ApiDnsName + "/api/";
    private string _controllerSuffix => "Api";
    
    /// <summary>
    /// Backing field only; assign through ApiEnvironment so the DNS names are updated alongside it.
    /// </summary>
    private ApiEnvironment _apiEnvironment;

    public ApiEnvironment ApiEnvironment
    {
        get => _apiEnvironment;
        // Setting the value immediately rewrites the static host names, and SetApiEnvironment
        // throws ArgumentOutOfRangeException for an unknown enum value.
        set
        {
            _apiEnvironment = value;
            SetApiEnvironment();
        }
    }

    /// <summary>
    /// Static, so the selected host is shared by every client instance in the process.
    /// </summary>
    private static string ApiDnsName { get; set; }
    /// <summary>
    /// Read by GetFallbackUrl; it is null for the Stage and Local environments, which disables the
    /// fallback.
    /// </summary>
    internal static string FallbackApiDnsName { get; set; }
    public static bool UsedFallbackDuringRequest { get; set; }

    /// <summary>
    /// Default credentials used by SendLicenseInfo, SendDeviceInformations and
    /// SendDeviceHealthMessage when the caller passes no AuthData.
    /// </summary>
    private AuthData _authData = new()
    {
        Application = "<app-id>", 
        Secret = "<api-secret>"
    };

    /// <summary>
    /// Cached once per instance; after the first successful creation it is reused for every later
    /// call, whatever hardwareId or activation key those calls pass.
    /// </summary>
    private Token _token;

    public EvdanorApiClient(ILogger logger)
    {
        _log = logger;
        // Goes through the property setter so the Live host and fallback are configured before any
        // request.
        ApiEnvironment = ApiEnvironment.Live;
    }

    /// <summary>
    /// Ensures a token exists, then sends the page count through Devices only when a scanner serial
    /// is given; an empty serial sends nothing and is only logged as a warning.
    /// </summary>
    public async Task<bool> SendPageCountAsync(string hardwareId, string scannerSerial, int scannerPageCount, string activationKey = null)
    {
        _log.Info("SendPageCount()");

        await GetTokenAsync(hardwareId, activationKey);

        _log.Debug("hardwareId: " + hardwareId);
        _log.Debug("scannerSerial: " + scannerSerial);
        _log.Debug("scannerPageCount: " + $"{scannerPageCount}");
        _log.Debug("activationKey: " + (string.IsNullOrEmpty(activationKey) ? "" : "***"));

        object response = null; 

        if (!string.IsNullOrEmpty(scannerSerial))
        {
            response = Devices.SendPageCount(_apiUrl, _controllerSuffix, hardwareId, scannerSerial, scannerPageCount, _token);
        }
        else
        {
            _log.Warn("skipping send page count");
        }

        return response == null;
    }

    /// <summary>
    /// Synchronous wrapper that blocks on the async call with .Result.
    /// </summary>
    public bool GetToken(string hardwareId, string activationKey = null)
    {
        return GetTokenAsync(hardwareId, activationKey).Result;
    }

    /// <summary>
    /// Returns false only when a token is created on this call and its refresh yields no access
    /// token; once _token is set, the method returns true without contacting the API.
    /// </summary>
    public async Task<bool> GetTokenAsync(string hardwareId, string activationKey = null)
    {
        _log.Info($"GetTokenAsync( hardwareId: {hardwareId}, activationKey: {(string.IsNullOrEmpty(activationKey) ? "" : "***")})");

        bool success = true;

        // A token object is created once; later calls skip login entirely, even if a previous
        // refresh left AccessToken null.
        if (_token == null)
        {
            // Without an activation key the login uses a fixed default code in place of a real
            // one.
            DeviceLogin deviceLogin = new DeviceLogin()
            {
                Code = string.IsNullOrEmpty(activationKey) ? "XXXXXXX" : activationKey,
                DeviceId = hardwareId,
            };

            _token = new Token(_log, _apiUrl, _controllerSuffix, deviceLogin);
            // The refresh performs the actual login; its outcome is observed only through
            // AccessToken.
            await _token.RefreshTokenAsync();

            if (_token.AccessToken == null)
            {
                success = false;
            }
        }

        _log.Debug("AccessToken: " + (_token.AccessToken == null ? "null" : "***"));

        if (!success)
        {
            _log.Error("get token failed");
        }

        return success;
    }

    /// <summary>
    /// Blocking counterpart of IsUpdateAvailableAsync with the same decision rules.
    /// </summary>
    public bool IsUpdateAvailable(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string activationKey = null)
    {
        _log.Info("IsUpdateAvailable()");

        bool updateAvailable = false;

        GetToken(hardwareId, activationKey);

        var device = GetDeviceInfos(hardwareId, informationViewModel, version, activationKey);

        // A missing device record counts as "no update" rather than as an error.
        if(device == null) return false;

        // The two AdditionalInformation checks compare against enum descriptions and turn those
        // states into exceptions, so callers must handle them separately from a false result.
        if (device.AdditionalInformation ==
            CommonHelper.GetDescription(DeviceInformationFlag.NotRegistered))
        {
            throw new DeviceNotRegisteredException("Device with HardwareId '" + hardwareId + "' is not registered");
        }

        if (device.AdditionalInformation ==
            CommonHelper.GetDescription(DeviceInformationFlag.Deactivated))
        {
            throw new DeviceDeactivatedException("Device with HardwareId '" + hardwareId + "' has been deactivated");
        }

        // Only the "Beta" and "Update" groups are checked; any other group always yields false.
        if (device.GroupMembership == "Beta" || device.GroupMembership == "Update")
        {
            Version latestVersion = GetLatestUpdateVersion(hardwareId, device.GroupMembership, activationKey);

            if (device.GroupMembership == "Beta" && latestVersion != null)
            {
                updateAvailable = true;
            }

            if (latestVersion != null && latestVersion.Revision == 0)
            {
                updateAvailable = true;
            }
        }

        return updateAvailable;
    }

    /// <summary>
    /// Same flow as IsUpdateAvailable, but it awaits the token, device and version lookups.
    /// </summary>
    public async Task<bool> IsUpdateAvailableAsync(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string activationKey = null)
    {
        _log.Info("IsUpdateAvailable()");

        bool updateAvailable = false;

        await GetTokenAsync(hardwareId, activationKey);

        var device = await GetDeviceInfosAsync(hardwareId, informationViewModel, version, activationKey);

        if (device == null) return false;

        if (device.AdditionalInformation == CommonHelper.GetDescription(DeviceInformationFlag.NotRegistered))
        {
            throw new DeviceNotRegisteredException("Device with HardwareId '" + hardwareId + "' is not registered");
        }

        if (device.AdditionalInformation == CommonHelper.GetDescription(DeviceInformationFlag.Deactivated))
        {
            throw new DeviceDeactivatedException("Device with HardwareId '" + hardwareId + "' has been deactivated");
        }

        if (device.GroupMembership == "Beta" || device.GroupMembership == "Update")
        {
            Version latestVersion = await GetLatestUpdateVersionAsync(hardwareId, device.GroupMembership, activationKey);

            if (device.GroupMembership == "Beta" && latestVersion != null)
            {
                updateAvailable = true;
            }

            if (latestVersion != null && latestVersion.Revision == 0)
            {
                updateAvailable = true;
            }
        }

        return updateAvailable;
    }

    /// <summary>
    /// Returns null when the remote string cannot be parsed as a Version or when an
    /// ArgumentException is thrown; other exceptions propagate.
    /// </summary>
    public Version GetLatestUpdateVersion(string hardwareId, string groupMembership, string activationKey = null)
    {
        _log.Info("GetLatestUpdateVersion()");
        GetToken(hardwareId, activationKey);

        Version latestVersion = null;

        try
        {
            // TryParse avoids exceptions for malformed strings such as "abc", leaving
            // latestVersion null.
            if (Version.TryParse(Versions.GetLatestRemoteVersion(_apiUrl, _controllerSuffix, _token, groupMembership), out Version version))
            {
                latestVersion = version;
            }
        }
        catch (ArgumentException e)
        {
            // The exception is only logged and converted to a null result.
            _log.Exception(e);
            return null;
        }
        
        _log.Warn($"found version: {latestVersion}");

        return latestVersion;
    }

    public async Task<Version> GetLatestUpdateVersionAsync(string hardwareId, string groupMembership, string activationKey = null)
    {
        _log.Info("GetLatestUpdateVersionAsync()");
        await GetTokenAsync(hardwareId, activationKey);

        Version latestVersion = null;

        try
        {
            if (Version.TryParse(Versions.GetLatestRemoteVersion(_apiUrl, _controllerSuffix, _token, groupMembership), out Version version))
            {
                latestVersion = version;
            }
        }
        catch (ArgumentException e)
        {
            _log.Exception(e);
            return null;
        }

        _log.Warn($"found version: {latestVersion}");

        return latestVersion;
    }

    /// <summary>
    /// Assigns the shared logger to the static Devices class before querying it. The result may be
    /// null, which callers such as IsUpdateAvailable treat as "no update".
    /// </summary>
    public DeviceInformationDto GetDeviceInfos(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string activationKey = null)
    {
        _log.Info("GetDeviceInfos()");

        GetToken(hardwareId, activationKey);

        // Devices keeps its logger in a static field, so the assignment affects all users of
        // Devices.
        Devices._log = _log;
        var device = Devices.GetCurrentDevice(_apiUrl, _controllerSuffix, hardwareId, version, informationViewModel, _token);

        _log.Debug("device.AdditionalInformation: " + device?.AdditionalInformation);

        return device;
    }

    /// <summary>
    /// Only the token step is awaited; the device lookup itself runs synchronously on the calling
    /// thread.
    /// </summary>
    public async Task<DeviceInformationDto> GetDeviceInfosAsync(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string activationKey = null)
    {
        _log.Info("GetDeviceInfosAsync()");

        await GetTokenAsync(hardwareId, activationKey);

        Devices._log = _log;
        var device = Devices.GetCurrentDevice(_apiUrl, _controllerSuffix, hardwareId, version, informationViewModel, _token);

        _log.Debug("device.AdditionalInformation: " + device?.AdditionalInformation);

        return device;
    }

    /// <summary>
    /// Does not request a token and relies on _token already being set by an earlier call.
    /// Version.Parse throws if the remote version string is malformed.
    /// </summary>
    public UpdateInfo GetNewUpdateInfos(Version currentLocalVersion, string groupMembership)
    {
        UpdateInfo updateInfo = new UpdateInfo();

        // The parsed version, normalised via ToString, is the key for both the download URL and
        // the checksum lookup.
        var version = Version.Parse(Versions.GetLatestRemoteVersion(_apiUrl, _controllerSuffix, _token, groupMembership));
        var url = Versions.GetRemoteDownloadUrl(_apiUrl, version.ToString(), _controllerSuffix, _token);
        var checksum =  Versions.GetRemoteChecksum(_apiUrl, version.ToString(), _controllerSuffix, _token);
        // Release notes cover the remote versions that GetVersionsToUpdate selects from the full
        // list for this group relative to currentLocalVersion, not just the latest one.
        var releaseNotes = Versions.GetRemoteReleaseNotes(_apiUrl, Versions.GetVersionsToUpdate(Versions.GetAllRemoteVersions(_apiUrl, _controllerSuffix, _token, groupMembership), currentLocalVersion.ToString()), _controllerSuffix, _token);

        updateInfo.Version = version;
        updateInfo.UpdateUrl = url;
        updateInfo.Checksum = checksum;
        updateInfo.ReleaseNotes = releaseNotes;
        
        return updateInfo;
    }

    /// <summary>
    /// Runs the same blocking lookups as GetNewUpdateInfos on a thread-pool thread, so it also
    /// needs a prior token and propagates parse or request exceptions through the awaited task.
    /// </summary>
    public async Task<UpdateInfo> GetNewUpdateInfosAsync(Version currentLocalVersion, string groupMembership)
    {
        var updateInfo = new UpdateInfo();

        await Task.Run(() =>
        {
            var version = Version.Parse(Versions.GetLatestRemoteVersion(_apiUrl, _controllerSuffix, _token, groupMembership));
            string url = Versions.GetRemoteDownloadUrl(_apiUrl, version.ToString(), _controllerSuffix, _token);
            string checksum = Versions.GetRemoteChecksum(_apiUrl, version.ToString(), _controllerSuffix, _token);
            string releaseNotes = Versions.GetRemoteReleaseNotes(_apiUrl, Versions.GetVersionsToUpdate(Versions.GetAllRemoteVersions(_apiUrl, _controllerSuffix, _token, groupMembership), currentLocalVersion.ToString()), _controllerSuffix, _token);

            updateInfo.Version = version;
            updateInfo.UpdateUrl = url;
            updateInfo.Checksum = checksum;
            updateInfo.ReleaseNotes = releaseNotes;
        });
        
        return updateInfo;
    }

    /// <summary>
    /// Returns an empty Partner object rather than null if the lookup throws.
    /// </summary>
    public async Task<Partner> GetPartnerInfo(int partnerId, string hardwareId, string activationKey = null)
    {
        Partner partner = new Partner();
        await GetTokenAsync(hardwareId, activationKey);

        try
        {
            partner = Partners.GetPartnerInfos(_apiUrl, _token, partnerId);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return partner;
    }

    /// <summary>
    /// Fetches all partners and returns the first with an exactly matching Name (case-sensitive);
    /// it returns null when none match or the fetch failed.
    /// </summary>
    public async Task<Partner> GetPartnerInfos(string partnerName, string hardwareId, string activationKey = null)
    {
        List<Partner> partners = new List<Partner>();
        await GetTokenAsync(hardwareId, activationKey);

        try
        {
            partners = Partners.GetAllPartners(_apiUrl, _token);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        // After a failed fetch, partners is still the empty list, so FirstOrDefault yields null.
        return partners.FirstOrDefault(p=>p.Name == partnerName);
    }

    /// <summary>
    /// Returns a fixed value without contacting the API; the two methods below do the same.
    /// </summary>
    public Task<int> GetAvailableTransferVolume()
    {
        return Task.FromResult(999999);
    }

    public Task<TransferVolumeThreshold> GetTransferVolumeThreshold()
    {
        return Task.FromResult(TransferVolumeThreshold.None);
    }

    public Task<bool> SendUsedTransferVolume(string hardwareId, string license, int transferedPages, DateTime jobDateTime)
    {
        return Task.FromResult(false);
    }

    /// <summary>
    /// Creates a fresh file client per call with the caller's basic-auth credentials. Any
    /// exception, including cancellation, is logged and reported as false.
    /// </summary>
    public async Task<bool> UploadLogFilesAsync(string file, CancellationToken cancellationToken, string httpAuthUsername, string httpAuthPassword)
    {
        try 
        {
            // SetCredentials rebuilds the client's RestClient, so it must run before the upload.
            EvdanorFileApiClient evdanorFileApiClient = new EvdanorFileApiClient(_log);
            evdanorFileApiClient.SetCredentials(httpAuthUsername, httpAuthPassword);
            return await evdanorFileApiClient.UploadFileAsync(file, cancellationToken);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
    }
    
    /// <summary>
    /// Same as UploadLogFilesAsync but with fixed upload credentials.
    /// </summary>
    public async Task<bool> UploadKiTrainDataAsync(string file, CancellationToken cancellationToken)
    {
        try
        {
            EvdanorFileApiClient evdanorFileApiClient = new EvdanorFileApiClient(_log);
            evdanorFileApiClient.SetCredentials("KiTrainDataUpload", "<upload-password>");
            return await evdanorFileApiClient.UploadFileAsync(file, cancellationToken);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
    }

    /// <summary>
    /// Return current UTC time from the API
    /// </summary>
    /// <returns>DateTime - UTC time</returns>
    [CanBeNull]
    public async Task<DateTime?> GetCurrentTime(string hardwareId, string activationKey = null)
    {
        // Returns null when the time API yields no value; the token is fetched first, but its
        // failure does not stop the request.
        _log.Info("GetCurrentTime()");
        await GetTokenAsync(hardwareId, activationKey);

        // TimeApi's logger is static and shared, so it is set before each call.
        TimeApi.Logger = _log;

        DateTime? time = TimeApi.GetCurrentTimeFromApi(_apiUrl, _controllerSuffix, _token);

        if (time.HasValue)
        {
             _log.Debug($"GetCurrentTimeFromApi: {time}");
            return time;
        }

        _log.Debug("Could not get time from API");
        
        return null;
    }

    /// <summary>
    /// Uses a newly built default AuthData when none is passed, rather than the _authData field
    /// that the other AuthData methods fall back to.
    /// </summary>
    public async Task<ApiLicense> GetLicenseInfo(string hardwareId, AuthData authData = null)
    {
        if (authData == null)
        {
            authData = new AuthData
            {
                Application = "<app-id>", 
                Secret = "<api-secret>"
            };
        }

        _log.Debug(_apiUrl + ", HardwareId: '" + hardwareId + "'");
        return await LicenseApi.GetLicenseInfo(_apiUrl, _controllerSuffix, hardwareId, authData);
    }

    /// <summary>
    /// Falls back to the instance's _authData; no bearer token is involved.
    /// </summary>
    public async Task<bool> SendLicenseInfo(string hardwareId, ApiLicense apiLicense, AuthData authData = null)
    {
        if (authData == null)
        {
            authData = _authData;
        }

        _log.Debug($"{_apiUrl}, HardwareId: '{hardwareId}', License: '{apiLicense}'");
        return await LicenseApi.SendLicenseInfo(_apiUrl, _controllerSuffix, hardwareId, apiLicense, authData);
    }

    /// <summary>
    /// deviceInfoValues must not be null, because its Count is read for logging before the request.
    /// </summary>
    public async Task<bool> SendDeviceInformations(string hardwareId, string version, List<DeviceInfoValue> deviceInfoValues, AuthData authData = null)
    {
        if (authData == null)
        {
            authData = _authData;
        }

        _log.Debug($"{_apiUrl}, HardwareId: '{hardwareId}', Version: '{version}', DeviceInfoValues: {deviceInfoValues.Count}");
        return await DeviceApi.SendDeviceInfo(_apiUrl, _controllerSuffix, hardwareId, version, deviceInfoValues, authData);
    }

    /// <summary>
    /// deviceHealthMessage must not be null, since its MessageType and Message are logged before
    /// sending.
    /// </summary>
    public async Task<bool> SendDeviceHealthMessage(string hardwareId, string version, DeviceHealth deviceHealthMessage, AuthData authData = null)
    {
        if (authData == null)
        {
            authData = _authData;
        }

        _log.Debug($"{_apiUrl}, HardwareId: '{hardwareId}', Version: '{version}', MessageType: '{deviceHealthMessage.MessageType}', HealthMessage: '{deviceHealthMessage.Message}'");
        return await DeviceApi.SendDeviceHealth(_apiUrl, _controllerSuffix, hardwareId, version, deviceHealthMessage, authData);
    }

    /// <summary>
    /// Checks if an update is available for the specified app type and version.
    /// </summary>
    /// <param name="hardwareId">Hardware ID of the device</param>
    /// <param name="clientAppType">Client app type (e.g. "02_Scanbox")</param>
    /// <param name="clientVersion">Current client version</param>
    /// <returns>UpdateCheckResult if update available, null otherwise</returns>
    public async Task<UpdateCheckResult> CheckUpdateForAppAsync(string hardwareId, string clientAppType, string clientVersion)
    {
        // Returns null in every non-success case (no token, HTTP error, empty or literal "null"
        // body, or any exception), so null does not distinguish "no update" from a failure.
        _log.Info($"CheckUpdateForAppAsync( hardwareId: {hardwareId}, clientAppType: {clientAppType}, clientVersion: {clientVersion} )");

        try
        {
            // Passing no activation key means a first-time login on this instance uses the default
            // code.
            await GetTokenAsync(hardwareId, null);
            
            // The null-conditional covers both a missing token object and a failed login.
            if (_token?.AccessToken == null)
            {
                _log.Error("CheckUpdateForAppAsync: could not get token");
                return null;
            }

            // Build the URL with the parameters (no body needed)
            string url = $"{_apiUrl}UpdateApi/check/clientAppType={clientAppType}&hardwareId={hardwareId}&version={clientVersion}";

            _log.Debug("CheckUpdateForAppAsync: GET " + url);

            // A new HttpClient with a 15-second timeout is created and disposed per call; a
            // timeout surfaces as an exception and ends in the catch block.
            using (var client = new System.Net.Http.HttpClient())
            {
                client.Timeout = System.TimeSpan.FromSeconds(15);
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", _token.AccessToken);

                System.Net.Http.HttpResponseMessage response = await client.GetAsync(url);

                if (!response.IsSuccessStatusCode)
                {
                    _log.Error($"CheckUpdateForAppAsync: {response.StatusCode} - {response.ReasonPhrase}");
                    return null;
                }

                string content = await response.Content.ReadAsStringAsync();

                // The API signals "no update" with an empty body or the JSON literal null.
                if (string.IsNullOrEmpty(content) || content == "null")
                {
                    _log.Debug("CheckUpdateForAppAsync: no update available");
                    return null;
                }

                // Malformed JSON throws here and is converted to null by the catch block.
                return JsonConvert.DeserializeObject<UpdateCheckResult>(content);
            }
        }
        catch (Exception e)
        {
            _log.Error("CheckUpdateForAppAsync failed");
            _log.Exception(e);
            return null;
        }
    }

    /// <summary>
    /// Maps the environment to the static primary host and fallback host; only Live has a fallback,
    /// which comes from application settings.
    /// </summary>
    private void SetApiEnvironment()
    {
        switch (_apiEnvironment)
        {
            case ApiEnvironment.Live:
                ApiDnsName = "api2.device-portal.example";
                FallbackApiDnsName = Properties.Settings.Default.UpdateUrl;
                break;
            case ApiEnvironment.Stage:
                ApiDnsName = Properties.Settings.Default.UpdateUrlDebug;
                FallbackApiDnsName = null;
                break;
            case ApiEnvironment.Local:
                ApiDnsName = Properties.Settings.Default.UpdateUrlLocalDebug;
                FallbackApiDnsName = null;
                break;
            default:
                // Reached only for enum values outside the three known cases.
                throw new ArgumentOutOfRangeException();
        }
    }

    internal static string GetFallbackUrl(string url)
    {
        // Without both host names there is nothing to substitute, so it returns null.
        if (string.IsNullOrEmpty(FallbackApiDnsName) || string.IsNullOrEmpty(ApiDnsName))
        {
            return null;
        }

        // Replace changes every occurrence of the host text in the URL; URLs for other hosts
        // return null.
        if (url.Contains(ApiDnsName))
        {
            string fallbackUrl = url.Replace(ApiDnsName, FallbackApiDnsName);
            return fallbackUrl;
        }

        return null;
    }
}
