/*
 * Defines a client for an API chosen by environment and URL. A token is obtained from a hardware
 * id and an activation code. That access token is then passed with the hardware id to read device
 * information, flags and dependencies, and to post a remote client id. Several calls come in both
 * a blocking and an awaitable form.
 */
using System;
using System.Threading.Tasks;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Api.EvdanorApiDTOs;

namespace Evdanor.Models.Interfaces
{
    public interface IEvdanorApiClient2
    {
        public EvdanorApiEnvironment EvdanorApiEnvironment { get; set; }
        public string EvdanorApiUrl { get; set; }
        public TimeSpan Timeout { get; set; }
        
        /// <summary>
        /// Takes no arguments, so the token being checked must be held by the implementation.
        /// </summary>
        bool IsTokenExpired();
        string GetToken(string hardwareId, string activationCode);
        Task<string> GetTokenAsync(string hardwareId, string activationCode);
        /// <summary>
        /// Takes neither a token nor a hardware id; the device is chosen by application type and an
        /// identifier.
        /// </summary>
        Task<DeviceStyle> GetDeviceStyleAsync(EvdanorApplicationType appType, string identifier); 
        DeviceInformationDto GetDeviceInfos(string accessToken, string hardwareId, DetectedDeviceInformationDto informationViewModel, string version = "0.0.0.0", string activationKey = null);
        Task<DeviceInformationDto> GetDeviceInfosAsync(string accessToken, string hardwareId, DetectedDeviceInformationDto informationViewModel, string version = "0.0.0.0", string activationKey = null);
        Task<DeviceFlag> GetDeviceFlagAsync(string accessToken, string hardwareId);
        Task SetDeviceFlagAsync(string accessToken, string hardwareId);
        Dependency GetDependencies(string accessToken, string hardwareId);
        Task<Dependency> GetDependenciesAsync(string accessToken, string hardwareId);
        bool PostRemoteClientId(string accessToken, string hardwareId, string remoteClientApplicationName, string remoteClientId);
        Task<bool> PostRemoteClientIdAsync(string accessToken, string hardwareId, string remoteClientApplicationName, string remoteClientId);
        /// <summary>
        /// Needs no access token, only the hardware id, app type and current version.
        /// </summary>
        Task<UpdateCheckResult> CheckUpdateForAppAsync(string hardwareId, string clientAppType, string clientVersion);
    }
}
