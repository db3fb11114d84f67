using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients;
using Evdanor.Datev.OnlineAPIs.Models.Response.MasterDataMasterClients;
using Evdanor.Helper;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    /// <summary>
    /// Lists master clients from the v3 master-data service on the host chosen by the shared
    /// endpoint mode.
    /// </summary>
    internal class MasterDataMasterClientsV300 : ApiRequestBase, IMasterDataMasterClientsV300
    {
        const string DATEV_API_SUBDOMAIN = "master-data-master-clients";
        const string DATEV_API_VERSION = "/v3";

        const string GET_MASTER_CLIENTS_ENDPOINT = "/master-clients";

        readonly IApiRequestBase _apiRequestBase;

        private IRestClient? _client;


        public MasterDataMasterClientsV300(Evdanor.Logging.Interfaces.ILogger logger, IRestSharpHelper restSharpHelper, IApiRequestBase apiRequestBase) : base(logger, restSharpHelper)
        {
            _apiRequestBase = apiRequestBase ?? throw new Exception("IApiRequestBase not initialized!");
            Init();
        }

        void Init()
        {
            // Built once in the constructor; the base URL reflects the endpoint mode of the
            // injected request base at that moment.
            _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(DATEV_API_SUBDOMAIN, DATEV_API_VERSION));
        }

        /// <summary>
        /// overview of all master clients
        /// </summary>
        /// <param name="accessToken">String (string)</param>
        /// <param name="businessPartnerId">The ID of the business partner. (optional)</param>
        /// <param name="dataEnvironmentNumber">The number of the dataset environment. (optional)</param>
        /// <param name="expand">Expands all master client details in the response. Defaults to &#x60;false&#x60;. (optional)</param>
        /// <param name="searchTerm">Searches existing master clients based on master client number, master client name, city, clients address, or  industry address. (optional)</param>
        /// <param name="status">Gets only master clients with the specified status. Defaults to &#x60;ACTIVE&#x60;. (optional)</param>
        /// <param name="skip">The number of master clients to skip in the result. (optional)</param>
        /// <param name="top">The number of master clients to return. (optional)</param>
        /// <param name="orderBy">Sorts the result of master clients according to the given attribute names and sorting directions. (optional)</param>
        /// <returns>List of MasterClientFull</returns>
        public async Task<IApiResponse?> GetMasterClientsAsync(string accessToken, int? businessPartnerId = default, int? dataEnvironmentNumber = default, string? expand = "false", string? searchTerm = default, string? status = default, int? skip = default, int? top = default, string? orderBy = default)
        {
            _log.Info($"GetMasterClientsAsync( businessPartnerId: {businessPartnerId}, da )");

            // Each present filter is appended in a fixed order, and the first one adds "?"; with
            // only skip 10 and top 50 the path becomes
            // "/master-clients?expand=false&skip=10&top=50".
            string uriParameter = GET_MASTER_CLIENTS_ENDPOINT;

            if (businessPartnerId != null)
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "business-partner-id=" + businessPartnerId.Value.ToString());
            }

            if (dataEnvironmentNumber != null)
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "data-environment-number=" + dataEnvironmentNumber.Value.ToString());
            }

            if (!string.IsNullOrEmpty(expand))
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "expand=" + expand);
            }

            if (!string.IsNullOrEmpty(searchTerm))
            {
                // The search term is percent-encoded, so characters such as "&" or "#" cannot
                // change the query.
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "search-term=" + Uri.EscapeDataString(searchTerm));
            }

            if (!string.IsNullOrEmpty(status))
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "status=" + status);
            }

            if (skip != null)
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "skip=" + skip.Value.ToString());
            }

            if (top != null)
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "top=" + top.Value.ToString());
            }

            if (!string.IsNullOrEmpty(orderBy))
            {
                uriParameter = _apiRequestBase.AddUrlParameter(uriParameter, "orderby=" + orderBy);
            }

            // The request carries the application's client id, so the injected request base must
            // have been built with credentials.
            RestRequest request = _restSharpHelper.CreateDatevRestRequest(uriParameter, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);
            _apiRequestBase.LogRequest(_client, request);
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);

            RestResponse response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, true);

            // The error models of the tax-document handler are reused here; the delegate runs only
            // for the success status.
            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response, (string content, ref IApiResponse iApiResponse) =>
            {
                // The raw response content is deserialized rather than the content argument; a
                // JSON "null" body yields null clients.
                List<MasterClientFull>? clients = JsonConvert.DeserializeObject<List<MasterClientFull>>(response.Content);
                iApiResponse.ResponseForStatus = new MasterDataMasterClientResponse() { ApiMyTaxClients = clients };
                // The total count comes from the "Total-Count" header, not the list length; if the
                // header is missing or not an integer, TotalCount keeps its default, so paging
                // callers must not read that as zero results.
                if (int.TryParse(response.Headers.FirstOrDefault(h => h.Name == "Total-Count")?.Value?.ToString(), out int totalCount))
                {
                    ((MasterDataMasterClientResponse)iApiResponse.ResponseForStatus).TotalCount = totalCount;
                }
            });
        }
    }
}
