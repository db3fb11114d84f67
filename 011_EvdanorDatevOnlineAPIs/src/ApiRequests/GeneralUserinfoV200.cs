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
    /// to invoke the userinfo endpoint using the parameter and value "api_version=2.0".
    /// To get together with version information of this document, the version of the userinfo-service is contained in the document's header "api-version".
    /// If future breaking changes have to occur within the interface, the customer has the opportunity to consume an older version.
    /// If resolving the user information fails, the user(-information) is unknown due to various reasons.
    /// In this case a custom error response is returned according to https://developer.datev.de/datev-platform-userinfo-v2#/operations/200.
    /// Otherwise a generic error response will occur.
    /// </summary>
    internal class GeneralUserinfoV200 : ApiRequestBase, IGeneralUserinfo
    {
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
            set
            {
                _userInfoBaseUrl = value;
                Init();
            }
        }


        /// <summary>
        /// General user informationen
        /// </summary>
        /// <param name="logger">ILogger</param>
        /// <param name="restSharpHelper">IRestSharpHelper</param>
        /// <param name="apiRequestBase">IApiRequestBase</param>
        public GeneralUserinfoV200(Evdanor.Logging.Interfaces.ILogger logger, IRestSharpHelper restSharpHelper, IApiRequestBase apiRequestBase) : base(logger, restSharpHelper)
        {
            // Unlike the v0.8 class, no client is kept; each request builds its own from the
            // "/userinfo" address.
            _apiRequestBase = apiRequestBase ?? throw new Exception("IApiRequestBase not initialized!");
        }

        /// <summary>
        /// Kept empty because clients are created per request, so setting UserinfoBaseUrl has no
        /// effect on the requests.
        /// </summary>
        void Init()
        {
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

            // The endpoint is part of the base URL, and the request below has no resource of its
            // own, so the call goes straight to the base address.
            IRestClient _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(USER_INFO_ENDPOINT));
            RestRequest request = new();
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("Accept", "application/json;charset=utf-8");
            // The URI is built only for logging; building it does not send anything.
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);

            // As in the GET path of v0.8, only Data is returned, so error responses come back as
            // null.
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
            IRestClient _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(USER_INFO_ENDPOINT));
            // The endpoint is part of the base URL, so the request has no resource of its own.
            RestRequest request = new() { Method = Method.Post };
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json;charset=utf-8");
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);

            RestResponse<DatevApiApiUserInfo> restResponse = await _client.ExecuteAsync<DatevApiApiUserInfo>(request);

            return restResponse.Data;
        }
    }
}
