/*
 * Obtains an access token by POSTing the device-login credentials as JSON to the "token" endpoint
 * under the configured API URL, then stores the returned token string and expiry. If that attempt
 * fails, it asks EvdanorApiClient for a fallback base URL, retries there, and on success sets a
 * static flag on EvdanorApiClient. The sync and async refresh methods share the same path, and the
 * sync one blocks on the async task. Each attempt uses its own HttpClient with an 8-second
 * timeout, and errors are logged and reported as false.
 */
using Newtonsoft.Json;
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using System.Text;

namespace Evdanor.ApiClient
{
    public class Token
    {
        #region Private Fields

        private readonly ILogger _log;

        #endregion Private Fields

        #region Public Properties

        /// <summary>
        /// Both properties have private setters and are assigned, in the shown code, only after a
        /// successful token response.
        /// </summary>
        [JsonProperty("token")]
        public string? AccessToken { get; private set; }

        [JsonProperty("expires")]
        public DateTime Expires { get; private set; }

        #endregion Public Properties

        #region Private Properties

        [JsonIgnore]
        private string _apiUrl { get; }

        [JsonIgnore]
        private string _controllerSuffix { get; }

        private string _controllerName { get => "token"; }

        [JsonIgnore]
        private DeviceLogin _deviceLoginCredentials { get; }

        #endregion Private Properties

        #region Constructors

        public Token(ILogger logger, string apiUrl, string controllerSuffix, DeviceLogin deviceLoginCredentials)
        {
            _log = logger;

            if (_log == null)
            {
                throw new Exception("ILogger not initialized!");
            }

            _apiUrl = apiUrl;
            _controllerSuffix = controllerSuffix;
            _deviceLoginCredentials = deviceLoginCredentials;

            // Only the URL is validated here, and the credentials and suffix are stored as given.
            if (string.IsNullOrEmpty(_apiUrl))
            {
                throw new Exception("ApiUrl not set!");
            }
        }

        #endregion Constructors

        #region Public Methods

        public bool RefreshToken()
        {
            // Blocks the caller until the primary attempt and any fallback attempt have finished,
            // each of which can run up to 8 seconds before timing out.
            return GetAccessTokenFromApiAsync().GetAwaiter().GetResult();
        }

        public async Task<bool> RefreshTokenAsync()
        {
            return await GetAccessTokenFromApiAsync();
        }

        #endregion Public Methods

        #region Private Methods

        private async Task<bool> GetAccessTokenFromApiAsync()
        {
            string tokenUrl = _apiUrl + _controllerName;
            bool success = await TryGetAccessToken(tokenUrl);

            if (!success)
            {
                // A null or empty fallback URL means no retry, and the primary failure is
                // returned.
                string fallbackUrl = EvdanorApiClient.GetFallbackUrl(_apiUrl);
                if (!string.IsNullOrEmpty(fallbackUrl))
                {
                    string fallbackTokenUrl = fallbackUrl + _controllerName;
                    _log.Warn($"Token refresh failed on '{tokenUrl}'. Trying fallback '{fallbackTokenUrl}' ...");
                    success = await TryGetAccessToken(fallbackTokenUrl);
                    if (success)
                    {
                        // This static flag on EvdanorApiClient is only ever set to true here.
                        EvdanorApiClient.UsedFallbackDuringRequest = true;
                        _log.Warn("Token refresh fallback succeeded.");
                    }
                }
            }

            return success;
        }

        private async Task<bool> TryGetAccessToken(string tokenUrl)
        {
            // Serialization happens before the try block, so an error here reaches the caller
            // instead of being logged.
            string json = JsonConvert.SerializeObject(_deviceLoginCredentials);

            try
            {
                using HttpClient client = new();
                client.Timeout = TimeSpan.FromSeconds(8);
                HttpResponseMessage response = await client.PostAsync(tokenUrl, new StringContent(json, Encoding.UTF8, "application/json"));

                // Any non-success status is logged and returns false, which in
                // GetAccessTokenFromApiAsync leads to the fallback attempt.
                if (!response.IsSuccessStatusCode)
                {
                    _log.Error($"response.StatusCode: {response.StatusCode}");
                    _log.Error($"response.ReasonPhrase: {response.ReasonPhrase}");
                    _log.Error($"response.RequestMessage: {response.RequestMessage}");
                    return false;
                }

                string responseContent = await response.Content.ReadAsStringAsync();
                // The anonymous template tells Json.NET the expected shape: a token string and an
                // expires value read as a 64-bit integer.
                var definition = new { token = "", expires = 0L };
                var tokenContent = JsonConvert.DeserializeAnonymousType(responseContent, definition);
                AccessToken = tokenContent.token;
                // expires is used as a DateTime tick count, and ToLocalTime treats the resulting
                // Unspecified value as UTC. A response body of "null" makes tokenContent null, and
                // the resulting exception is caught below.
                Expires = new DateTime(tokenContent.expires).ToLocalTime();
                return true;
            }
            catch (Exception ex)
            {
                _log.Error($"could not get token for current device");
                _log.Exception(ex);
                return false;
            }
        }

        #endregion Private Methods
    }
}
