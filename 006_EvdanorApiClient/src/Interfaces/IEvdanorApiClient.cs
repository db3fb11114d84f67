using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Api.EvdanorApiDTOs;

namespace Evdanor.ApiClient.Interfaces;

/// <summary>
/// EvdanorApiClient for Api requests
/// </summary>
public interface IEvdanorApiClient
{
    /// <summary>
    /// Picks the server the client talks to: Local, Stage or Live.
    /// </summary>
    ApiEnvironment ApiEnvironment { get; set; }
    /// <summary>
    /// Sends Page count to api
    /// </summary>
    /// <param name="hardwareId">hardwareId of device</param>
    /// <param name="scannerSerial">scanner serial</param>
    /// <param name="scannerPageCount">pagecount of scanner</param>
    /// <param name="activationKey">Device active Key</param>
    Task<bool> SendPageCountAsync(string hardwareId, string scannerSerial, int scannerPageCount, string? activationKey = null);

    /// <summary>
    /// Gets an auth token from api
    /// </summary>
    bool GetToken(string hardwareId, string? activationKey = null);
    
    /// <summary>
    /// Gets an auth token from api
    /// </summary>
    Task<bool> GetTokenAsync(string hardwareId, string? activationKey = null);

    /// <summary>
    /// Checks if a new update is available
    /// </summary>
    bool IsUpdateAvailable(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string? activationKey = null);

    /// <summary>
    /// Checks if a new update is available
    /// </summary>
    Task<bool> IsUpdateAvailableAsync(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string? activationKey = null);

    /// <summary>
    /// Gets the last Version available on the Api
    /// </summary>
    /// <param name="groupMembership">User/Stable/Beta</param>
    System.Version? GetLatestUpdateVersion(string hardwareId, string groupMembership, string? activationKey = null);

    /// <summary>
    /// Gets the last Version available on the Api
    /// </summary>
    Task<System.Version?> GetLatestUpdateVersionAsync(string hardwareId, string groupMembership, string? activationKey = null);

    /// <summary>
    /// Sends Device Informations and license data to api
    /// </summary>
    /// <param name="hardwareId">Hardware Id</param>
    /// <param name="informationViewModel">Device Information</param>
    /// <param name="version">Application Version</param>
    /// <param name="activationKey">License If device is not registered</param>
    DeviceInformationDto? GetDeviceInfos(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string? activationKey = null);

    /// <summary>
    /// Sends Device Informations and license data to api
    /// </summary>
    /// <param name="hardwareId">Hardware Id</param>
    /// <param name="informationViewModel">Device Information</param>
    /// <param name="version">Application Version</param>
    /// <param name="activationKey">License If device is not registered</param>
    Task<DeviceInformationDto?> GetDeviceInfosAsync(string hardwareId, DeviceInformationViewModel informationViewModel, string version = "0.0.0.0", string? activationKey = null);

    /// <summary>
    /// Gets new update infos
    /// </summary>
    /// <param name="groupMembership">User/Stable/Beta</param>
    UpdateInfo? GetNewUpdateInfos(System.Version currentLocalVersion, string groupMembership);

    /// <summary>
    /// Gets new update infos
    /// </summary>
    Task<UpdateInfo?> GetNewUpdateInfosAsync(System.Version currentLocalVersion, string groupMembership);

    /// <summary>
    /// Gets the partner info from the partner id
    /// </summary>
    /// <param name="activationKey">License If device is not registered</param>
    Task<Models.Partner> GetPartnerInfo(int partnerId, string hardwareId, string? activationKey = null);

    /// <summary>
    /// Gets the partner info from the partner name
    /// </summary>
    /// <param name="activationKey">License If device is not registered</param>
    Task<Models.Partner> GetPartnerInfos(string partnerName, string hardwareId, string? activationKey = null);

    /// <summary>
    /// Gets the current available transfer volume.
    /// </summary>
    Task<int> GetAvailableTransferVolume();

    /// <summary>
    /// Gets the current volume status from webserver.
    /// </summary>
    Task<Evdanor.Models.Enums.TransferVolumeThreshold> GetTransferVolumeThreshold();

    /// <summary>
    /// Sends the used transfer volume to webserver
    /// </summary>
    Task<bool> SendUsedTransferVolume(string hardwareId, string license, int transferedPages, DateTime jobDateTime);

    /// <summary>
    /// uploads a logfile to evdanor api
    /// </summary>
    Task<bool> UploadLogFilesAsync(string file, CancellationToken cancellationToken, string httpAuthUsername, string httpAuthPassword);

    /// <summary>
    /// uploads train data to evdanor api
    /// </summary>
    Task<bool> UploadKiTrainDataAsync(string file, CancellationToken cancellationToken);

    /// <summary>
    /// Gets the current time from evdanor api for a given hardwareId
    /// </summary>
    /// <param name="activationKey">License If device is not registered</param>
    Task<DateTime?> GetCurrentTime(string hardwareId, string? activationKey = null);

    /// <summary>
    /// Gets the current license info from evdanor api for a given hardwareId
    /// </summary>
    Task<Models.ApiLicense?> GetLicenseInfo(string hardwareId, Models.AuthData? authData = null);

    /// <summary>
    /// Sends the current license info to evdanor api
    /// </summary>
    Task<bool> SendLicenseInfo(string hardwareId, Models.ApiLicense licenseViewModel, Models.AuthData? authData = null);
    
    /// <summary>
    /// Sends The current Device informations
    /// </summary>
    Task<bool> SendDeviceInformations(string hardwareId, string version, List<DeviceInfoValue> deviceInfoValues, Models.AuthData? authData = null);
    
    /// <summary>
    /// Sends a new device health message
    /// </summary>
    Task<bool> SendDeviceHealthMessage(string hardwareId, string version, Models.DeviceHealth deviceHealthMessage, Models.AuthData? authData = null);
    
    /// <summary>
    /// Checks for an update of the app named by clientAppType from clientVersion, with the result
    /// given as an UpdateCheckResult.
    /// </summary>
    Task<UpdateCheckResult> CheckUpdateForAppAsync(string hardwareId, string clientAppType, string clientVersion);
}
