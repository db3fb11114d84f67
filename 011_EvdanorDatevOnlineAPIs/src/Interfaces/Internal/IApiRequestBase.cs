/*
 * Declares the shared request helpers: building base URLs, appending URL parameters, logging,
 * turning RestSharp responses into IApiResponse, and converting those to IDatevApiResponse.
 */
#pragma warning disable CS8618
using System.Collections.Generic;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IApiRequestBase
    {
        string DatevApiClientId { get; }

        /// <summary>
        /// PersonnelV100 calls this overload with its subdomain and version to get its REST
        /// client's base URL.
        /// </summary>
        string GetBaseUrl(string subdomain, string datevApiVersion);
        string GetBaseUrl(string urlParameter);

        string AddUrlParameter(string resource, string parameter);

        void LogRequest(IRestClient client, RestRequest request);

        void LogResponseResult(RestResponse response);

        IApiResponse HandleMyTaxIncomeTaxDocumentsResponse(RestResponse response, OkResponseDelegate okResponse);

        /// <summary>
        /// Handle the incoming response
        /// </summary>
        IApiResponse HandleResponse(RestResponse response, IEnumerable<ResponseDelegateForStatus>? responseDelegates = null);

        /// <summary>
        /// Maps the helper-level IApiResponse onto the internal DATEV response shape.
        /// </summary>
        IDatevApiResponse ConvertApiResponseObject(IApiResponse apiResponse);
    }
}
