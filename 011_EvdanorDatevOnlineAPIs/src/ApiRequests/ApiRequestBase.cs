/*
 * Builds DATEV endpoint URLs, adds query parameters, logs requests and hands responses to
 * ApiRequestsHelper, turning the result into a DatevApiResponse. The endpoint mode set at
 * construction decides whether the two mode-aware GetBaseUrl overloads use production or sandbox
 * hosts and paths. Request classes such as MasterDataMasterClientsV300 join these pieces in order:
 * base URL for the client, AddUrlParameter for the resource, LogRequest, then a response handler.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using Evdanor.Datev.OnlineAPIs.Models.Response;
using Evdanor.Helper;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging;
using Evdanor.Models.Enums.Api;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Models.Datev;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    internal class ApiRequestBase : IApiRequestBase
    {
        /// <summary>
        /// Host parts; the second GetBaseUrl overload takes the host from DatevApiHostUrl, the
        /// third joins the protocol with one of these hosts.
        /// </summary>
        protected const string DATEV_API_PROTOCOL = "https://";
        protected const string DATEV_API_BASE_URL = "api.datev.de";
        protected const string DATEV_API_BASE_URL_SANDBOX = "sandbox-api.datev.de";

        /// <summary>
        /// Platform path prefixes; only the first two are read here, chosen by endpoint mode in the
        /// second GetBaseUrl overload.
        /// </summary>
        protected const string DATEV_API_PLATFORM = "/platform";
        protected const string DATEV_API_PLATFORM_SANDBOX = "/platform-sandbox";
        protected const string DATEV_API_PLATFORM_V1 = "/platform/v1";
        protected const string DATEV_API_PLATFORM_V2 = "/platform/v2";

        protected const string DATEV_API_BASE_URL_V2 = "api.datev.de/platform/v2";
        protected const string DATEV_MYTAXES_API_BASE_URL = "api.datev.de/platform/v1";

        protected const string DATEV_API_SANDBOX = "/datev-sandbox";

        /// <summary>
        /// Host of the subdomain APIs, "{SUBDOMAIN}" standing for the API's subdomain; the platform
        /// path and version follow it. Defaults to "https://{SUBDOMAIN}.api.datev.de".
        /// </summary>
        public static string DatevApiHostUrl { get; set; } = DATEV_API_PROTOCOL + "{SUBDOMAIN}." + DATEV_API_BASE_URL;

        public const string CLIENT_ID_REPLACEMENT = "{CLIENT-ID}";
        protected internal const string DOCUMENT_ID_REPLACEMENT = "{DOCUMENT-ID}";
        protected internal const string YEAR_REPLACEMENT = "{YEAR}";
        protected internal const string FOLDER_REPLACEMENT = "{FOLDER-ID}";
        protected readonly Evdanor.Logging.Interfaces.ILogger _log;
        protected readonly IRestSharpHelper _restSharpHelper;
        protected readonly IApiRequestsHelper _apiRequestsHelper;
        /// <summary>
        /// Set only by the second constructor; with the first constructor it stays null.
        /// </summary>
        protected readonly IDatevApiAppCredentials? _datevApiAppCredentials;
        /// <summary>
        /// Reads ClientId from the app credentials, so it needs an instance built with the
        /// credentials constructor.
        /// </summary>
        public string DatevApiClientId
        {
            get
            {
                return _datevApiAppCredentials.ClientId;
            }
        }
        /// <summary>
        /// Never assigned by the first constructor, so there it keeps the enum's default value.
        /// </summary>
        readonly DatevEndPointMode _datevEndPointMode;

        /// <summary>
        /// Builds a helper for logging and response handling on the same logger; sets neither
        /// credentials nor endpoint mode.
        /// </summary>
        public ApiRequestBase(Evdanor.Logging.Interfaces.ILogger logger, IRestSharpHelper restSharpHelper)
        {
            // A null argument throws a plain Exception, not ArgumentNullException.
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
            _apiRequestsHelper = new ApiRequestsHelper(_log);
        }


        public ApiRequestBase(Evdanor.Logging.Interfaces.ILogger logger, IRestSharpHelper restSharpHelper, IDatevApiAppCredentials? datevApiAppCredentials, DatevEndPointMode datevEndPointMode = DatevEndPointMode.Production)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
            _apiRequestsHelper = new ApiRequestsHelper(_log);
            _datevApiAppCredentials = datevApiAppCredentials ?? throw new Exception("IDatevApiAppCredentials not initialized!");
            _datevEndPointMode = datevEndPointMode;
        }

        public string GetBaseUrl(string protocol, string subdomain, string baseUrl)
        {
            return protocol + subdomain + "." + baseUrl;
        }

        public string GetBaseUrl(string subdomain, string datevApiVersion)
        {
            string path = _datevEndPointMode == DatevEndPointMode.Production ? DATEV_API_PLATFORM : DATEV_API_PLATFORM_SANDBOX;
            return $"{DatevApiHostUrl.Replace("{SUBDOMAIN}", subdomain)}{path}{datevApiVersion}";
        }

        public string GetBaseUrl(string urlParameter)
        {
            string url = _datevEndPointMode == DatevEndPointMode.Production ? DATEV_API_BASE_URL : DATEV_API_BASE_URL_SANDBOX;
            return DATEV_API_PROTOCOL + url + urlParameter;
        }
         
        /// <summary>
        /// Chooses the joining character from the resource: "/master-clients" plus "skip=5" gives
        /// "/master-clients?skip=5", then "top=10" gives "...?skip=5&amp;top=10"; a trailing "?" or
        /// "&amp;" is reused. The parameter is not encoded, so callers must escape values
        /// themselves.
        /// </summary>
        public string AddUrlParameter(string resource, string parameter)
        {
            string url = "";
            if ( ! resource.EndsWith("?") && ! resource.EndsWith("&"))
            {
                if ( ! resource.Contains("?"))
                {
                    url = resource + "?" + parameter;
                }
                else
                {
                    url = resource + "&" + parameter;
                }
            }
            else if (resource.EndsWith("?") || resource.EndsWith("&"))
            {
                url = resource + parameter;
            }

            return url;
        }

        public  void LogRequest(IRestClient client, RestRequest request)
        {
            // Null-conditional access logs an empty part instead of throwing when the client or
            // request is null.
            _log.Debug($"Request: '{client?.Options.BaseUrl}{request?.Resource}'");
        }

        public void LogResponseResult(RestResponse response)
        {
            _apiRequestsHelper.LogResponseResult(response);
        }

        public IApiResponse HandleMyTaxIncomeTaxDocumentsResponse(RestResponse response, OkResponseDelegate okResponse)
        {
            // Every one of the five error type arguments is ApiMyTaxErrorResponse;
            // MasterDataMasterClientsV300 also routes its master-client responses through this
            // handler.
            return _apiRequestsHelper.HandleResponse<ApiMyTaxErrorResponse, ApiMyTaxErrorResponse, ApiMyTaxErrorResponse, ApiMyTaxErrorResponse, ApiMyTaxErrorResponse>(response, okResponse);
        }


        public IApiResponse HandleResponse(RestResponse response, IEnumerable<ResponseDelegateForStatus>? responseDelegates = null)
        {
            return _apiRequestsHelper.HandleResponse(response, responseDelegates);
        }


        public IDatevApiResponse ConvertApiResponseObject(IApiResponse apiResponse)
        {
            // Sets only these seven fields; anything else on the IApiResponse, such as
            // ResponseForStatus, is not carried into the new object.
            return new DatevApiResponse()
            {
                IsSuccessful = apiResponse.IsSuccessful,
                StatusCode = apiResponse.StatusCode,
                Status = apiResponse.Status,
                Message = apiResponse.Message,
                ErrorMessage = apiResponse.ErrorMessage,
                Content = apiResponse.Content,
                RequestUri = apiResponse.RequestUri
            };
        }
    }
}
