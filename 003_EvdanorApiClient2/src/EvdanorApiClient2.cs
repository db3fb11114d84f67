/*
 * Wraps an HTTP backend in typed calls. Each public method fills an endpoint template, attaches
 * headers, and sends the request through one shared RestSharp client. A 200 response's JSON
 * becomes a model object; any other status is logged. The environment property picks a base
 * address from a fixed table, and each change of environment, and each custom address accepted by
 * EvdanorApiUrl, rebuilds that client. Token requests carry an application credential header and
 * cache the result in Token, which CheckUpdateForAppAsync fetches and reuses itself. On a non-200
 * status nothing throws: the call logs and returns null, an empty model, false or the previous
 * token; only the dependency, remote-client and update-check methods also catch exceptions.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.ApiClient2.Models;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Api.EvdanorApiDTOs;

namespace Evdanor.ApiClient2
{
    /// <summary>
    /// One instance keeps the base address, rest client and cached token between calls. Request
    /// methods read _restClient when they run, so a request made after an environment change goes
    /// to the new address.
    /// </summary>
    public class EvdanorApiClient2 : IEvdanorApiClient2
    {
        /// <summary>
        /// Required; both constructors throw a plain Exception when the logger is null, before
        /// anything else is set up.
        /// </summary>
        private readonly ILogger _log;
        /// <summary>
        /// Either injected by the second constructor or created in InitDependencies. It cannot be
        /// readonly, because C# lets readonly fields be assigned only in the constructor body, not
        /// in methods it calls.
        /// </summary>
        private IRestSharpHelper _restSharpHelper;

        /// <summary>
        /// Starts at the enum's default value, and Init builds the address for whichever member
        /// that is; a value matching no switch case leaves _evdanorApiUrl null.
        /// </summary>
        private EvdanorApiEnvironment _evdanorApiEnvironment;
        private string _evdanorApiUrl;
        /// <summary>
        /// Replaced whenever the address changes; every request method sends through whatever
        /// instance is stored here at call time.
        /// </summary>
        private IRestClient _restClient;
        /// <summary>
        /// Only mirrored into the helper; the timeout setter does not rebuild the current
        /// _restClient.
        /// </summary>
        private TimeSpan _timeout;

        /// <summary>
        /// Setting this always rebuilds the rest client, even for the same value, and resets the
        /// address to the fixed CUSTOM default. So setting Custom and then EvdanorApiUrl keeps the
        /// custom address, while the reverse order drops it.
        /// </summary>
        public EvdanorApiEnvironment EvdanorApiEnvironment
        {
            get
            {
                return _evdanorApiEnvironment;
            }
            set
            {
                _evdanorApiEnvironment = value;
                SetEvdanorApiUrl(EvdanorApiEnvironment);
            }
        }

        public string EvdanorApiUrl
        {
            get
            {
                return _evdanorApiUrl;
            }
            // The value is ignored unless the environment is already CUSTOM. Set
            // EvdanorApiEnvironment first, or the assignment does nothing.
            set
            {
                if (EvdanorApiEnvironment == EvdanorApiEnvironment.Custom)
                {
                    _evdanorApiUrl = value;
                    _log.Warn($"using CUSTOM Environment for evdanor.API ('{_evdanorApiUrl}')");
                    // The client is rebuilt right away from the new address plus "/api/", so the
                    // next request already uses it.
                    _restClient = _restSharpHelper.CreateRestClient(GetApiUrl());
                }
            }
        }

        public TimeSpan Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
                _restSharpHelper.Timeout = _timeout;
            }
        }

        /// <summary>
        /// Cached across calls. The token methods return Token.Token without contacting the server
        /// while ExpiresOn is later than the local clock. They replace the whole object only on a
        /// 200 response.
        /// </summary>
        public TokenResponse Token { get; set; } = new TokenResponse();

        /// <summary>
        /// Joined with AUTH_SECRET by a hyphen into the Authorization header of the token and
        /// device-style requests, in place of a bearer token.
        /// </summary>
        private const string AUTH_APPLICATION = "YOUR_APP_ID";
        private const string AUTH_SECRET = "YOUR_AUTH_SECRET";

        /// <summary>
        /// One base address per environment; GetApiUrl appends EVDANOR_API_BASE_URL, so each
        /// endpoint path below resolves under that "/api/" prefix.
        /// </summary>
        private const string EVDANOR_API_URL_LIVE = "https://api.backend.example";
        private const string EVDANOR_API_URL_STAGE = "https://api-stage.backend.example";
        private const string EVDANOR_API_URL_LOCALHOST = "https://localhost:44321";
        private const string EVDANOR_API_URL_CUSTOM = "https://localhost:999";

        private const string EVDANOR_API_BASE_URL = "/api/";

        /// <summary>
        /// Placeholder tokens replaced by plain string substitution; each must match the braces in
        /// the templates exactly, or Replace finds nothing and the braces are sent as written.
        /// </summary>
        private const string PARAMETER_APP_TYPE = "{APP_TYPE}";
        private const string PARAMETER_IDENTIFIER = "{IDENTIFIER}";
        private const string PARAMETER_HARDWARE_ID = "{HARDWAREID}";
        private const string PARAMETER_VERSION = "{VERSION}";

        private const string GET_TOKEN_ENDPOINT = "token";
        /// <summary>
        /// Relative paths without a leading slash, combined by the rest client with the base
        /// address; for example hardware id "A1" and version "2.0" give "DeviceApi/A1/2.0".
        /// </summary>
        private const string GET_DEVICE_INFORMATION_ENDPOINT = "DeviceApi/{HARDWAREID}/{VERSION}";
        private const string GET_DEVICE_STYLE_ENDPOINT = "DeviceStyle/{APP_TYPE}/{IDENTIFIER}";
        /// <summary>
        /// Shared by the GET and POST device-flag methods; only the HTTP verb differs between them.
        /// </summary>
        private const string GET_POST_DEVICE_FLAG_ENDPOINT = "DeviceFlag/{HARDWAREID}";
        private const string GET_DEPENDENCIES_ENDPOINT = "dependency/hardwareId/{HARDWAREID}";

        private const string POST_REMOTE_CLIENT_ID_ENDPOINT = "RemoteControl/client/{HARDWAREID}";

        private const string PARAMETER_CLIENT_APP_TYPE = "{CLIENT_APP_TYPE}";
        private const string PARAMETER_CLIENT_VERSION = "{CLIENT_VERSION}";
        /// <summary>
        /// The query-like pairs are part of the path template and are filled by the same Replace
        /// calls, not added as request parameters. App type "X", hardware id "H" and version "1.2"
        /// give "UpdateApi/check/clientAppType=X&amp;hardwareId=H&amp;version=1.2".
        /// </summary>
        private const string GET_UPDATE_CHECK_ENDPOINT = "UpdateApi/check/clientAppType={CLIENT_APP_TYPE}&hardwareId={HARDWAREID}&version={CLIENT_VERSION}";

        /// <summary>
        /// Sent as the activation code when CheckUpdateForAppAsync has to request a token itself.
        /// </summary>
        private const string DEFAULT_ACTIVATION_CODE = "XXXXXXX";

        /// <summary>
        /// Leaves _restSharpHelper null, so InitDependencies builds a RestSharpHelper from the
        /// logger.
        /// </summary>
        public EvdanorApiClient2(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");

            Init();
        }

        /// <summary>
        /// Uses the given helper, so InitDependencies skips creating one; a null helper throws
        /// before Init runs.
        /// </summary>
        public EvdanorApiClient2(ILogger logger, IRestSharpHelper restSharpHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");

            Init();
        }

        /// <summary>
        /// Order matters. InitDependencies must run first, because SetEvdanorApiUrl and
        /// CreateRestClient both use _restSharpHelper.
        /// </summary>
        private void Init()
        {
            InitDependencies();

            SetEvdanorApiUrl(EvdanorApiEnvironment);
            // SetEvdanorApiUrl has already created a client. This call creates it again from the
            // same URL.
            _restClient = _restSharpHelper.CreateRestClient(GetApiUrl());
        }

        private void InitDependencies()
        {
            // True only when the logger-only constructor was used.
            if (_restSharpHelper == null)
                _restSharpHelper = new RestSharpHelper(_log);
        }

        /// <summary>
        /// If the environment matches no case, _evdanorApiUrl keeps its previous value. A rest
        /// client is still rebuilt from it.
        /// </summary>
        private void SetEvdanorApiUrl(EvdanorApiEnvironment evdanorApiEnvironment)
        {
            switch (evdanorApiEnvironment)
            {
                case EvdanorApiEnvironment.Live:
                    _evdanorApiUrl = EVDANOR_API_URL_LIVE;
                    break;
                case EvdanorApiEnvironment.Stage:
                    _evdanorApiUrl = EVDANOR_API_URL_STAGE;
                    _log.Warn($"using STAGE Environment for evdanor.API ('{_evdanorApiUrl}')");
                    break;
                case EvdanorApiEnvironment.Local:
                    _evdanorApiUrl = EVDANOR_API_URL_LOCALHOST;
                    _log.Warn($"using LOCALHOST Environment for evdanor.API ('{_evdanorApiUrl}')");
                    break;
                case EvdanorApiEnvironment.Custom:
                    _evdanorApiUrl = EVDANOR_API_URL_CUSTOM;
                    _log.Warn($"using CUSTOM Environment for evdanor.API ('{_evdanorApiUrl}')");
                    break;
                default:
                    break;
            }

            // Runs for every case, including default, so a client exists after Init even when the
            // address is null; it is then built from just "/api/".
            _restClient = _restSharpHelper.CreateRestClient(GetApiUrl());
        }

        private string GetApiUrl()
        {
            // String concatenation treats a null address as empty, so an unset address yields
            // "/api/" rather than throwing.
            return EvdanorApiUrl + EVDANOR_API_BASE_URL;
        }

        /// <summary>
        /// POST /token
        /// </summary>
        /// <returns>Token string</returns>
        public string GetToken(string hardwareId, string activationCode)
        {
            _log.Info($"GetToken()");

            // While the cached token is unexpired, the arguments are ignored and no request is
            // made, so a different hardware id still gets the cached token.
            if (!IsTokenExpired())
                return Token.Token;

            string resource = GET_TOKEN_ENDPOINT;
            // ExecutePost below sends this request as POST; the Method.Get given here does not
            // decide the verb.
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"POST {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"{AUTH_APPLICATION}-{AUTH_SECRET}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            request.RequestFormat = DataFormat.Json;
            // The body is a JSON string built by Newtonsoft and added as is, with RequestFormat
            // already set to Json.
            var jsonString = JsonConvert.SerializeObject(new TokenHardwareIdAndActivationCode(hardwareId, activationCode));
            request.AddBody(jsonString);

            var response = _restClient.ExecutePost(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The whole cached object is replaced, so the new ExpiresOn governs the next
                // IsTokenExpired check.
                Token = JsonConvert.DeserializeObject<TokenResponse>(response.Content);
            }
            else
            {
                _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }
            // After a failed request Token is untouched, so this returns the previous, possibly
            // expired, token.
            return Token.Token;
        }

        /// <summary>
        /// POST /token
        /// </summary>
        /// <returns>Token string</returns>
        public async Task<string> GetTokenAsync(string hardwareId, string activationCode)
        {
            // Same steps as GetToken, awaiting ExecutePostAsync instead; both read and write the
            // same Token property.
            _log.Info($"GetTokenAsync()");

            if (!IsTokenExpired())
                return Token.Token;

            string resource = GET_TOKEN_ENDPOINT;
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"POST {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"{AUTH_APPLICATION}-{AUTH_SECRET}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            request.RequestFormat = DataFormat.Json;
            var jsonString = JsonConvert.SerializeObject(new TokenHardwareIdAndActivationCode(hardwareId, activationCode));
            request.AddBody(jsonString);

            var response = await _restClient.ExecutePostAsync(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                Token = JsonConvert.DeserializeObject<TokenResponse>(response.Content);
            }
            else
            {
                _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }
            return Token.Token;
        }

        public bool IsTokenExpired()
        {
            // Compared with DateTime.Now, local time; a token whose ExpiresOn equals the current
            // moment already counts as expired.
            return Token.ExpiresOn <= DateTime.Now;
        }

        /// <summary>
        /// GET /DeviceStyle/{AppType}/{Identifier}
        /// </summary>
        /// <returns><code>DeviceStyle</code> object</returns>
        public async Task<DeviceStyle> GetDeviceStyleAsync(EvdanorApplicationType appType, string identifier)
        {
            _log.Info($"GetDevicestyleAsync()");

            DeviceStyle deviceStyle = null;
            // appType is inserted by its enum member name. A null identifier removes its
            // placeholder, because Replace with a null new value deletes the match, leaving a path
            // that ends in a slash.
            string resource = GET_DEVICE_STYLE_ENDPOINT.Replace(PARAMETER_APP_TYPE, appType.ToString()).Replace(PARAMETER_IDENTIFIER, identifier);
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"GET {GetApiUrl()}{resource}");

            // Uses the application credential header rather than a bearer token, so no GetToken
            // call is needed first.
            request.AddHeader("Authorization", $"{AUTH_APPLICATION}-{AUTH_SECRET}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            var response = await _restClient.ExecuteAsync(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                deviceStyle = JsonConvert.DeserializeObject<DeviceStyle>(response.Content);
            }
            else
            {
                _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }

            // Null for any non-200 status; deserialization errors are not caught and reach the
            // caller.
            return deviceStyle;
        }

        /// <summary>
        /// GET /DeviceApi/{HARDWAREID}/{VERSION}
        /// </summary>
        /// <returns><code>DeviceInformationDto</code></returns>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        /// <param name="version">application version string</param>
        /// <param name="activationKey">activationKey string</param>
        public DeviceInformationDto GetDeviceInfos(string accessToken, string hardwareId, DetectedDeviceInformationDto informationViewModel, string version = "0.0.0.0", string activationKey = null)
        {
            // Secrets are logged as asterisks of the same length. accessToken must be non-null, or
            // taking its length throws before any request is built.
            _log.Info($"GetDeviceInfos( accessToken: '{new string('*', accessToken.Length)}', hardwareId: '{hardwareId}', version: '{version}', activationKey: '{(activationKey == null ? null : new string('*', activationKey.Length))}' )");

            DeviceInformationDto deviceInfos = null;
            string resource = GET_DEVICE_INFORMATION_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId).Replace(PARAMETER_VERSION, version);
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"GET {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"Bearer {accessToken}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            // Synchronous call; the calling thread waits until the response arrives.
            var response = _restClient.ExecuteGet(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                deviceInfos = JsonConvert.DeserializeObject<DeviceInformationDto>(response.Content);
            }
            else
            {
                // Logs the numeric status, for example 401, where the token and flag-setting
                // methods log the enum name.
                _log.Error($"{(int)response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }

            return deviceInfos;
        }

        /// <summary>
        /// GET /DeviceApi/{HARDWAREID}/{VERSION}
        /// </summary>
        /// <returns><code>DeviceInformationDto</code></returns>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        /// <param name="version">application version string</param>
        /// <param name="activationKey">activationKey string</param>
        public async Task<DeviceInformationDto> GetDeviceInfosAsync(string accessToken, string hardwareId, DetectedDeviceInformationDto informationViewModel, string version = "0.0.0.0", string activationKey = null)
        {
            // Same masking, path and null result on non-200 as GetDeviceInfos, awaiting
            // ExecuteAsync instead of blocking.
            _log.Info($"GetDeviceInfosAsync( accessToken: '{new string('*', accessToken.Length)}', hardwareId: '{hardwareId}', version: '{version}', activationKey: '{(activationKey == null ? null : new string('*', activationKey.Length))}' )");

            DeviceInformationDto deviceInfos = null;
            string resource = GET_DEVICE_INFORMATION_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId).Replace(PARAMETER_VERSION, version);
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"GET {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"Bearer {accessToken}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            var response = await _restClient.ExecuteAsync(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                deviceInfos = JsonConvert.DeserializeObject<DeviceInformationDto>(response.Content);
            }
            else
            {
                _log.Error($"{(int)response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }

            return deviceInfos;
        }


        /// <summary>
        /// GET /DeviceFlag/{HARDWAREID}
        /// </summary>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        public async Task<DeviceFlag> GetDeviceFlagAsync(string accessToken, string hardwareId)
        {
            // accessToken must be non-null, because its length is taken for the masked log line.
            _log.Info($"GetDeviceFlagAsync( accessToken: '{new string('*', accessToken.Length)}', hardwareId: '{hardwareId}' )");

            DeviceFlag deviceFlag = null;
            string resource = GET_POST_DEVICE_FLAG_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"GET {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"Bearer {accessToken}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            var response = await _restClient.ExecuteAsync(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                deviceFlag = JsonConvert.DeserializeObject<DeviceFlag>(response.Content);
            }
            else
            {
                _log.Error($"{(int)response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }

            // Null when the status is not 200; the caller must check before use.
            return deviceFlag;
        }

        /// <summary>
        /// POST /DeviceFlag/{HARDWAREID}
        /// </summary>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        public async Task SetDeviceFlagAsync(string accessToken, string hardwareId)
        {
            // Sends no body; the hardware id in the path is the only data the server receives.
            _log.Info($"SetDeviceFlagAsync( accessToken: '{new string('*', accessToken.Length)}', hardwareId: '{hardwareId}' )");

            string resource = GET_POST_DEVICE_FLAG_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
            var request = new RestRequest(resource, Method.Get);
            _log.Debug($"POST {GetApiUrl()}{resource}");

            request.AddHeader("Authorization", $"Bearer {accessToken}");
            request.AddHeader("Accept", "application/json;charset=utf-8");

            // ExecutePostAsync issues the request as POST regardless of Method.Get above, which is
            // why the debug line says POST.
            var response = await _restClient.ExecutePostAsync(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                _log.Info("OK");
            }
            else
            {
                // Failures are only logged; the returned task still completes normally, so callers
                // cannot tell success from failure.
                _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
            }
        }

        /// <summary>
        /// GET /dependency/hardwareId/{HARDWAREID}
        /// </summary>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        /// <returns><code>Dependency</code></returns>
        public Dependency GetDependencies(string accessToken, string hardwareId)
        {
            // The access token is left out of this log line entirely.
            _log.Info($"GetDependencies( hardwareId: '{hardwareId}' )");

            // Returned unchanged when the status is not 200, the content is null or an exception
            // is caught, so callers get an empty object rather than null in those cases.
            var dependencies = new Dependency();

            try
            {
                string resource = GET_DEPENDENCIES_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
                var request = new RestRequest(resource, Method.Get);
                _log.Debug($"GET {GetApiUrl()}{resource}");

                request.AddHeader("Authorization", $"Bearer {accessToken}");
                request.AddHeader("Accept", "application/json;charset=utf-8");

                var response = _restClient.Execute(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Only a null body is rejected here; an empty body still goes to the
                    // deserializer.
                    if (response.Content != null)
                    {
                        dependencies = JsonConvert.DeserializeObject<Dependency>(response.Content);
                    }
                    else
                    {
                        _log.Error($"API response from {GetApiUrl()}{resource} is null");
                    }
                }
                else
                {
                    _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
                }
            }
            catch (Exception exception)
            {
                // Exceptions, including deserialization errors, are logged and swallowed, and the
                // empty default is returned.
                _log.Exception(exception);
            }

            return dependencies;
        }

        /// <summary>
        /// GET /dependency/hardwareId/{HARDWAREID}
        /// </summary>
        /// <param name="accessToken">API access token (JWT)</param>
        /// <param name="hardwareId">hardwareId string</param>
        /// <returns><code>Dependency</code></returns>
        public async Task<Dependency> GetDependenciesAsync(string accessToken, string hardwareId)
        {
            // Same default, null-content check and exception handling as GetDependencies, awaiting
            // ExecuteAsync.
            _log.Info($"GetDependenciesAsync( hardwareId: '{hardwareId}' )");

            var dependencies = new Dependency();

            try
            {
                string resource = GET_DEPENDENCIES_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
                var request = new RestRequest(resource, Method.Get);
                _log.Debug($"GET {GetApiUrl()}{resource}");

                request.AddHeader("Authorization", $"Bearer {accessToken}");
                request.AddHeader("Accept", "application/json;charset=utf-8");

                var response = await _restClient.ExecuteAsync(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    if (response.Content != null)
                    {
                        dependencies = JsonConvert.DeserializeObject<Dependency>(response.Content);
                    }
                    else
                    {
                        _log.Error($"API response from {GetApiUrl()}{resource} is null");
                    }
                }
                else
                {
                    _log.Error($"{response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            return dependencies;
        }

        public bool PostRemoteClientId(string accessToken, string hardwareId, string remoteClientApplicationName, string remoteClientId)
        {
            _log.Info($"PostRemoteClientId( hardwareId: '{hardwareId}', remoteClientApplicationName: '{remoteClientApplicationName}', remoteClientId: '{remoteClientId}' )");

            try
            {

                string resource = POST_REMOTE_CLIENT_ID_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
                var request = new RestRequest(resource, Method.Get);
                _log.Debug($"POST {GetApiUrl()}{resource}");

                request.AddHeader("Authorization", $"Bearer {accessToken}");
                // Serialized by AddJsonBody into the request body; the hardware id travels only in
                // the path.
                RemoteControlClientDto json = new RemoteControlClientDto()
                {
                    RemoteControlProgramName = remoteClientApplicationName,
                    RemoteClientId = remoteClientId
                };
                request.AddJsonBody(json);

                // Only the success flag is used; the response body is never read.
                var response = _restClient.Post(request);
                // IsSuccessful needs a completed request with a 2xx status, so 201 or 204 also
                // count as success.
                return response.IsSuccessful;
            }
            catch (Exception exception)
            {
                // Any exception maps to false, the same result as a non-success status.
                _log.Exception(exception);
                return false;
            }
        }

        public async Task<bool> PostRemoteClientIdAsync(string accessToken, string hardwareId, string remoteClientApplicationName, string remoteClientId)
        {
            // Sends with ExecutePostAsync, which makes the request a POST; returns true only for a
            // completed 2xx response.
            _log.Info($"PostRemoteClientIdAsync( hardwareId: '{hardwareId}', remoteClientApplicationName: '{remoteClientApplicationName}', remoteClientId: '{remoteClientId}' )");

            try
            {

                string resource = POST_REMOTE_CLIENT_ID_ENDPOINT.Replace(PARAMETER_HARDWARE_ID, hardwareId);
                var request = new RestRequest(resource, Method.Get);
                _log.Debug($"POST {GetApiUrl()}{resource}");

                request.AddHeader("Authorization", $"Bearer {accessToken}");
                RemoteControlClientDto json = new RemoteControlClientDto()
                {
                    RemoteControlProgramName = remoteClientApplicationName,
                    RemoteClientId = remoteClientId
                };
                request.AddJsonBody(json);

                var response = await _restClient.ExecutePostAsync(request);
                return response.IsSuccessful;
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        /// <summary>
        ///  GET /UpdateApi/check/clientAppType={clientAppType}&amp;hardwareId={hardwareId}&amp;version={version}
        /// </summary>
        /// <param name="hardwareId">hardwareId string</param>
        /// <param name="clientAppType">clientAppType string</param>
        /// <param name="clientVersion">clientVersion string</param>
        /// <returns><code>UpdateCheckResult</code></returns>
        public async Task<UpdateCheckResult> CheckUpdateForAppAsync(string hardwareId, string clientAppType, string clientVersion)
        {
            _log.Info($"CheckUpdateForAppAsync( hardwareId: {hardwareId}, clientAppType: {clientAppType}, clientVersion: {clientVersion} )");

            try
            {
                // Reuses the cached token while unexpired; otherwise requests one with the default
                // activation code, replacing Token for all later calls on this instance.
                string accessToken = await GetTokenAsync(hardwareId, DEFAULT_ACTIVATION_CODE);
                // Catches only an empty token. After a failed refresh, an earlier expired token is
                // non-empty and is still sent below.
                if (string.IsNullOrEmpty(accessToken))
                {
                    _log.Error("CheckUpdateForAppAsync: could not get token");
                    return null;
                }

                string resource = GET_UPDATE_CHECK_ENDPOINT.Replace(PARAMETER_CLIENT_APP_TYPE, clientAppType).Replace(PARAMETER_HARDWARE_ID, hardwareId).Replace(PARAMETER_CLIENT_VERSION, clientVersion);
                var request = new RestRequest(resource, Method.Get);
                _log.Debug($"GET {GetApiUrl()}{resource}");

                request.AddHeader("Authorization", $"Bearer {accessToken}");
                request.AddHeader("Accept", "application/json;charset=utf-8");

                var response = await _restClient.ExecuteAsync(request);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // A 200 with an empty body or the literal text "null" means no update and
                    // returns null without calling the deserializer.
                    if (!string.IsNullOrEmpty(response.Content) && response.Content != "null")
                    {
                        return JsonConvert.DeserializeObject<UpdateCheckResult>(response.Content);
                    }

                    _log.Debug("CheckUpdateForAppAsync: no update available");
                    return null;
                }

                // A non-200 status also returns null. A caller gets the same null for no update,
                // an error status, a missing token or a caught exception; only the logs tell them
                // apart.
                _log.Error($"{(int)response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription} - {response.Content}");
                return null;
            }
            catch (Exception exception)
            {
                _log.Error("CheckUpdateForAppAsync failed");
                _log.Exception(exception);
                return null;
            }
        }
    }
}
