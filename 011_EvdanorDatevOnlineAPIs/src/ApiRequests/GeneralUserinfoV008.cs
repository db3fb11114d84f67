using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{

    /// <summary>
    /// Get user information.
    /// To gain an overview about future compatible interfaces, it is possible
    /// to invoke the userinfo endpoint using the parameter and value "api_version=0.8".
    /// To get together with version information of this document, the version of the userinfo-service is contained in the document's header "api-version".
    /// If future breaking changes have to occur within the interface, the customer has the opportunity to consume an older version.
    /// </summary>
    internal class GeneralUserinfoV008 : ApiRequestBase, IGeneralUserinfo
    {
        /// <summary>
        /// Used only as the starting value of UserinfoBaseUrl, which is then appended to the
        /// standard or sandbox host.
        /// </summary>
        const string BASE_URL = "https://api.datev.de/";
        const string USER_INFO_ENDPOINT = "/userinfo";

        readonly IApiRequestBase _apiRequestBase;

        string _userInfoBaseUrl = BASE_URL;
        public string UserinfoBaseUrl
        {
            get
            {
                return _userInfoBaseUrl;
            }
            // Setting the URL rebuilds the client right away, so later requests use the new
            // address.
            set
            {
                _userInfoBaseUrl = value;
                Init();
            }
        }

        IRestClient? _client;


        /// <summary>
        /// General user informationen
        /// </summary>
        /// <param name="logger">ILogger</param>
        /// <param name="restSharpHelper">IRestSharpHelper</param>
        /// <param name="apiRequestBase">IApiRequestBase</param>
        public GeneralUserinfoV008(Evdanor.Logging.Interfaces.ILogger logger, IRestSharpHelper restSharpHelper, IApiRequestBase apiRequestBase) : base(logger, restSharpHelper)
        {
            _apiRequestBase = apiRequestBase ?? throw new Exception("IApiRequestBase not initialized!");
            // The client is created here, so requests can run without the setter ever being
            // called.
            Init();
        }

        void Init()
        {
            _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(UserinfoBaseUrl));
        }

        /// <summary>
        /// Request USER_INFO as Async by GET method.
        /// This operation allows to query all user information at once.
        /// According to the Business Partner, also the Company name (Expert is the only one with company name) and the Main Consultant will be returned in the response body.
        /// Optionally in case of an employee login, also the Employee Id formatted as xx.xxx-xx is contained.
        /// Furthermore user type of the logged in user which shows if an client, employee, manager or partner logged in is returned.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>DatevApiApiUserInfo</returns>
        public async Task<DatevApiApiUserInfo?> GetUserInfoAsync(string accessToken)
        {
            _log.Info($"GetUserinfoAsync()");

            RestRequest request = new(USER_INFO_ENDPOINT, Method.Get);
            request.AddHeader("Authorization", "Bearer " + accessToken);

            // Only the deserialized body is returned; a failed call or a body that can't be read
            // as user info gives null, with the status code dropped.
            RestResponse<DatevApiApiUserInfo> restResponse = await _client.ExecuteAsync<DatevApiApiUserInfo>(request);

            return restResponse.Data;
        }


        /// <summary>
        /// Request USER_INFO as Async by POST method.
        /// This operation allows to query all user information at once.
        /// According to the Business Partner, also the Company name (Expert is the only one with company name) and the Main Consultant will be returned in the response body.
        /// Optionally in case of an employee login, also the Employee Id formatted as xx.xxx-xx is contained.
        /// Furthermore user type of the logged in user which shows if an client, employee, manager or partner logged in is returned.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <returns>DatevApiApiUserInfo</returns>
        public async Task<DatevApiApiUserInfo?> PostUserInfoAsync(string accessToken)
        {
            RestRequest request = new(USER_INFO_ENDPOINT, Method.Post);
            // The token is sent as given after "Bearer "; a null or empty token still sends the
            // header.
            request.AddHeader("Authorization", "Bearer " + accessToken);

            RestResponse<DatevApiApiUserInfo> restResponse = await _client.ExecuteAsync<DatevApiApiUserInfo>(request);

            return restResponse.Data;
        }
    }
}
