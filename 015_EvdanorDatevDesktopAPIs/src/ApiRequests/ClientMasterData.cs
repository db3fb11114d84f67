/*
 * Requests the client master data list from the DATEV desktop API and returns an IDatevApiResponse
 * whose 200 result is a GetClientsResponse200 holding the parsed clients. The REST client is
 * created once in the constructor, after the base constructor has reset Settings. It therefore
 * uses the URL and credentials of that fresh Settings object, and assigning Settings later does
 * not rebuild it.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal;
using Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal.Responses;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using static Evdanor.Datev.DesktopAPIs.Interfaces.IClientMasterData;


namespace Evdanor.Datev.DesktopAPIs.ApiRequests;

internal class ClientMasterData : ApiRequestBase, IClientMasterData {
    // https://apps.datev.de/help-center/documents/1061258/1087255
    public const string GET_CLIENTS_ENDPOINT = "/datev/api/master-data/v1/clients";
    public const string GET_CLIENTS_WITH_FILTER_ENDPOINT = "/datev/api/master-data/v1/clients?filter={FILTER}";

    private IRestClient _client;


    public ClientMasterData(
        ILogger logger,
        IRestSharpHelper restSharpHelper
    ) : base(logger, restSharpHelper) {
        Init();
    }
    private void Init() {
        _client = _restSharpHelper.CreateRestClientWithBasicAuth(DatevApiBaseUrl, HttpAuthUsername, HttpAuthPassword);
    }


    public async Task<IDatevApiResponse> GetClientsAsync() {
        _log.Verbose("GetClientsAsync()", VerbosityLevel.Low);

        var request = new RestRequest(GET_CLIENTS_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");

        _log.Verbose("Endpoint: '" + DatevApiBaseUrl + "/datev/api/master-data/v1/clients'", VerbosityLevel.Medium);
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);
        // Execution goes through the injected helper. The request is logged before it, against the
        // fully built URI, and the response is logged after it.
        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response, true);

        // Only a 200 reaches this lambda, which parses the body as a JSON array of ModelClient. It
        // reads response.Content, the same string that HandleResponse passes in as content.
        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) => {
            List<ModelClient> model = JsonConvert.DeserializeObject<List<ModelClient>>(response.Content);
            apiResponse.ResponseForStatus = new GetClientsResponse200 {
                Clients = model
            };
        });
    }
}
