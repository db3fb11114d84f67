/*
 * Sends the accounting clients requests with a bearer token and wraps each HTTP reply in a
 * DatevApiResponse. The constructor builds one REST client that both request methods reuse. Each
 * method builds a request with authorization and JSON accept headers, awaits it, and copies the
 * status fields into the result. It then attaches a typed body only for the statuses it handles
 * and logs the response.
 */
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.AccountingClients;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V1;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests;

[Obsolete("deprecated from 04/2024")]
internal class AccountingClientsV100 : ApiRequestBase, IAccountingClients
{
    #region Private properties and constants

    const string CLIENTS_ENDPOINT = "/accounting/v1/clients";
    /// <summary>
    /// The doubled braces are escapes, so this holds the list path followed by the literal
    /// {CLIENT-ID} placeholder, which GetClientAsync swaps for the caller's ID.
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
    public AccountingClientsV100(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
    {
        Init();
    }

    private void Init()
    {
        // This runs once from the constructor, so _client is set before either request method uses
        // it.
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

        // Status, description, success flag and error message are copied for every reply. Callers
        // can therefore inspect failures even when no payload is attached below.
        var result = new DatevApiResponse
        {
            StatusCode = response.StatusCode, StatusDescription = response.StatusDescription,
            IsSuccessful = response.IsSuccessful, ErrorMessage = response.ErrorMessage
        };

        // Only OK gets a parsed body. 401, 403 and 404 get empty marker objects, while 402, 503
        // and any unlisted status leave ResponseForStatus unassigned here.
        switch (response.StatusCode)
        {
            case HttpStatusCode.OK:
                // The list endpoint returns a JSON array, so the body is read as a list and
                // wrapped in GetClientsResponse.
                var rClients = JsonConvert.DeserializeObject<List<DatevApiClient>>(response.Content);
                var rOk = new GetClientsResponse { ApiClients = rClients };
                result.ResponseForStatus = rOk;
                break;
            case HttpStatusCode.Unauthorized:
                result.ResponseForStatus = new ApiResponse401();
                break;
            case HttpStatusCode.Forbidden:
                result.ResponseForStatus = new ApiResponse403();
                break;
            case HttpStatusCode.NotFound:
                result.ResponseForStatus = new ApiResponse404();
                break;
            case HttpStatusCode.PaymentRequired: //402 payment required
                break;
            case HttpStatusCode.ServiceUnavailable: //503 API is not available
                break;
        }

        // Logging comes after mapping, so it covers every status, but an exception while parsing
        // the body skips it.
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
        // Replace swaps every occurrence of the base class's CLIENT_ID_REPLACEMENT. The path
        // changes only if that constant matches the placeholder text in CLIENT_ENDPOINT.
        var request = new RestRequest(CLIENT_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId));
        request.AddHeader("Authorization", $"Bearer {accessToken}");
        request.AddHeader("accept", "application/json;charset=utf-8");

        RestResponse response = await _client.ExecuteAsync(request);

        // The result is created as DatevApiResponse; a 200 body is stored in ResponseForStatus.
        var result = new DatevApiResponse
        {
            StatusCode = response.StatusCode, StatusDescription = response.StatusDescription,
            IsSuccessful = response.IsSuccessful, ErrorMessage = response.ErrorMessage
        };

        if (response.StatusCode == HttpStatusCode.OK)
        {
            // The single-client endpoint returns one object, not an array.
            var rClient = JsonConvert.DeserializeObject<DatevApiClient>(response.Content);
            // A one-item list lets callers read the single client through the same
            // GetClientsResponse type as the list call.
            result.ResponseForStatus = new GetClientsResponse { ApiClients = new List<DatevApiClient> { rClient } };
        }

        LogResponseResult(response);

        return result;
    }

    #endregion
}
