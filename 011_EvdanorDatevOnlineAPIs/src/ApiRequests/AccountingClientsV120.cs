/*
 * Reads the accounting clients list and single clients through the version 2 paths and returns
 * each reply as a DatevApiResponse. The constructor creates one REST client that both request
 * methods share. Each method builds a request with the bearer token and a JSON accept header,
 * awaits it, and copies the status fields into the result. It then picks a typed payload by status
 * code before logging. Some statuses get plain marker objects, while others are parsed from the
 * response body, so their content depends on what the server sends.
 */
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.AccountingClients;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V2;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests;

[Obsolete("deprecated from 04/2024")]
internal class AccountingClientsV120 : ApiRequestBase, IAccountingClients
{
    #region Private properties and constants

    const string CLIENTS_ENDPOINT = "/accounting/v2/clients";
    /// <summary>
    /// With the escaped braces this becomes the list path followed by the literal {CLIENT-ID}
    /// placeholder, which GetClientAsync replaces.
    /// </summary>
    const string CLIENT_ENDPOINT = $"{CLIENTS_ENDPOINT}/{{CLIENT-ID}}";
    private IRestClient _client;

    #endregion

    #region Constructors and Initialization

    /// <summary>
    /// Init accounting class
    /// </summary>
    /// <param name="logger"></param>
    /// <param name="restSharpHelper"></param>
    public AccountingClientsV120(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
    {
        Init();
    }

    private void Init()
    {
        // This is called only from the constructor, so _client is ready before any request is
        // made.
        _client = _restSharpHelper.CreateRestClient(GetBaseUrl(DATEV_API_BASE_URL_V2));
    }

    #endregion

    #region Public methodds

#nullable enable
    /// <summary>
    /// Gets all accessible clients
    /// </summary>
    /// <param name="accessToken"></param>
    /// <param name="filter">None</param>
    /// <param name="top">None</param>
    /// <param name="skip">None</param>
    /// <returns>List of clients with short information (<see cref="DatevApiClient"/>)</returns>
    public async Task<IDatevApiResponse> GetClientsAsync(string accessToken, string? filter = null,
        int? top = null, int? skip = null)
#nullable disable
    {
        _log.Info($"{nameof(GetClientsAsync)}()");
        var request = new RestRequest(CLIENTS_ENDPOINT);
        request.AddHeader("Authorization", $"Bearer {accessToken}");
        request.AddHeader("accept", "application/json;charset=utf-8");

        RestResponse response = await _client.ExecuteAsync(request);

        // These fields are copied regardless of status, so they are available even when no case
        // below matches and ResponseForStatus stays unassigned.
        var result = new DatevApiResponse
        {
            StatusCode = response.StatusCode, StatusDescription = response.StatusDescription,
            IsSuccessful = response.IsSuccessful, ErrorMessage = response.ErrorMessage
        };

        // 400 and 401 map to empty marker objects without reading the body. 403, 405, 406, 500 and
        // 503 are deserialized from it. 404 and any unlisted status leave ResponseForStatus
        // unassigned here.
        switch (response.StatusCode)
        {
            case HttpStatusCode.OK:
                // The list reply is a JSON array of version 2 client records, wrapped in
                // GetClientsV2Response.
                var rClients = JsonConvert.DeserializeObject<List<DatevApiClientV2>>(response.Content);
                var rOk = new GetClientsV2Response { ApiClients = rClients };
                result.ResponseForStatus = rOk;
                break;
            case HttpStatusCode.BadRequest:
                result.ResponseForStatus = new ApiResponse400();
                break;
            case HttpStatusCode.Unauthorized:
                result.ResponseForStatus = new ApiResponse401();
                break;
            case HttpStatusCode.Forbidden:
                // Error bodies are parsed into their typed response so callers can read the
                // server's details. If the body is not valid JSON, Newtonsoft throws and the
                // method ends before logging.
                var fRst = JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
                result.ResponseForStatus = fRst;
                break;
            case HttpStatusCode.MethodNotAllowed:
                var mRst = JsonConvert.DeserializeObject<ApiResponse405>(response.Content);
                result.ResponseForStatus = mRst;
                break;
            case HttpStatusCode.NotAcceptable:
                var nRst = JsonConvert.DeserializeObject<ApiResponse406>(response.Content);
                result.ResponseForStatus = nRst;
                break;
            case HttpStatusCode.InternalServerError:
                var iRst = JsonConvert.DeserializeObject<ApiResponse500>(response.Content);
                result.ResponseForStatus = iRst;
                break;
            case HttpStatusCode.ServiceUnavailable:
                var sRst = JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
                result.ResponseForStatus = sRst;
                break;
        }

        // This runs for every status reached, including unmatched ones, once the result is fully
        // assembled.
        LogResponseResult(response);

        return result;
    }

    /// <summary>
    /// Gets a client with a given client ID
    /// </summary>
    /// <param name="accessToken"></param>
    /// <param name="clientId">The Base64-encoded ID of the client</param>
    /// <returns>Single client with short information (<see cref="DatevApiClient"/>)</returns>
    public async Task<IDatevApiResponse> GetClientAsync(string accessToken, string clientId)
    {
        _log.Info($"GetClientAsync( {nameof(clientId)}: '{clientId}' )");
        // Replace swaps every occurrence of CLIENT_ID_REPLACEMENT in the template. The path
        // changes only if that base constant matches the placeholder text.
        var request = new RestRequest(CLIENT_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId));
        request.AddHeader("Authorization", $"Bearer {accessToken}");
        request.AddHeader("accept", "application/json;charset=utf-8");

        RestResponse response = await _client.ExecuteAsync(request);
        var result = new DatevApiResponse
        {
            StatusCode = response.StatusCode, StatusDescription = response.StatusDescription,
            IsSuccessful = response.IsSuccessful, ErrorMessage = response.ErrorMessage
        };
        // This mapping adds 404 as an empty marker and has no 400 case, so a 400 here leaves
        // ResponseForStatus unassigned.
        switch (response.StatusCode)
        {
            case HttpStatusCode.OK:
                var rClient = JsonConvert.DeserializeObject<DatevApiClientV2>(response.Content);
                // A single object comes back, so it goes into ApiClient directly rather than being
                // wrapped in a list as AccountingClientsV100 does.
                var rOk = new GetClientV2Response { ApiClient = rClient };
                result.ResponseForStatus = rOk;
                break;
            case HttpStatusCode.Unauthorized:
                result.ResponseForStatus = new ApiResponse401();
                break;
            case HttpStatusCode.Forbidden:
                var fRst = JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
                result.ResponseForStatus = fRst;
                break;
            case HttpStatusCode.NotFound:
                result.ResponseForStatus = new ApiResponse404();
                break;
            case HttpStatusCode.MethodNotAllowed:
                var mRst = JsonConvert.DeserializeObject<ApiResponse405>(response.Content);
                result.ResponseForStatus = mRst;
                break;
            case HttpStatusCode.NotAcceptable:
                var nRst = JsonConvert.DeserializeObject<ApiResponse406>(response.Content);
                result.ResponseForStatus = nRst;
                break;
            case HttpStatusCode.InternalServerError:
                var iRst = JsonConvert.DeserializeObject<ApiResponse500>(response.Content);
                result.ResponseForStatus = iRst;
                break;
            case HttpStatusCode.ServiceUnavailable:
                var sRst = JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
                result.ResponseForStatus = sRst;
                break;
        }

        // Logging follows the switch, so it records the final status even when no payload was
        // attached.
        LogResponseResult(response);

        return result;
    }

    #endregion
}
