/*
 * Wraps two GET calls of the accounting-clients v2 REST API: a client list with optional filter
 * and paging, and one client by id. The constructor builds the base URL from the subdomain and
 * version through the injected IApiRequestBase and creates one RestClient, which both calls reuse.
 * Each call builds a request carrying DatevApiClientId and the caller's access token, logs the
 * request and the response, and wraps status, description and error into a DatevApiResponse. Its
 * ResponseForStatus is a typed object picked by HTTP status code; codes without a case leave it
 * unset.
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
using Evdanor.Models.Datev;
using Evdanor.Models.Enums.Api;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests;

internal class AccountingClientsV200: ApiRequestBase, IAccountingClients
{
    #region Private Fields

    /// <summary>
    /// Init passes the subdomain and version to GetBaseUrl, so the endpoint paths below are
    /// relative to that versioned base URL.
    /// </summary>
    private const string DATEV_API_SUBDOMAIN = "accounting-clients";
    private const string DATEV_API_VERSION = "/v2";
    private const string GET_CLIENTS_ENDPOINT = "/clients";
    private const string GET_CLIENT_ENDPOINT = "/clients/{CLIENT-ID}";

    private readonly IApiRequestBase _apiRequestBase;
    /// <summary>
    /// Set once by Init during construction and shared by both request methods; it is null only if
    /// CreateRestClient returns null.
    /// </summary>
    private IRestClient? _client;

    #endregion Private Fields

    #region ctor

    public AccountingClientsV200(ILogger logger,
        IRestSharpHelper restSharpHelper,
        IApiRequestBase apiRequestBase,
        IDatevApiAppCredentials datevApiAppCredentials)
        : base( logger, restSharpHelper, datevApiAppCredentials, DatevEndPointMode.Production )
    {
        // Checked before Init runs, because Init reads _apiRequestBase to build the base URL.
        _apiRequestBase = apiRequestBase ?? throw new Exception( "IApiRequestBase not initialized!" );
        Init();
    }

    #endregion ctor

    #region Private Methods

    private void Init()
    {
        string restApiEndpoint = _apiRequestBase.GetBaseUrl( DATEV_API_SUBDOMAIN, DATEV_API_VERSION );
        _client = _restSharpHelper.CreateRestClient( restApiEndpoint );
    }

    #endregion Private Methods

    #region IAccountingClients

    /// <summary>
    /// Each query parameter is added only when supplied: a null or empty filter is omitted, while
    /// top or skip of 0 is still sent because only HasValue is tested.
    /// </summary>
    public async Task<IDatevApiResponse> GetClientsAsync( string accessToken, string? filter = null, int? top = default, int? skip = default )
    {
        _log.Info( $"GetClientsAsync( top: {top}, skip: {skip} )" );

        RestRequest getClientsRestRequest = _restSharpHelper.CreateDatevRestRequest( GET_CLIENTS_ENDPOINT, Method.Get, DatevApiClientId, accessToken );

        if( !string.IsNullOrEmpty( filter ) )
        {
            getClientsRestRequest.AddQueryParameter( "filter", filter );
        }

        if( top.HasValue )
        {
            getClientsRestRequest.AddQueryParameter( "top", top.Value.ToString() );
        }

        if( skip.HasValue )
        {
            getClientsRestRequest.AddQueryParameter( "skip", skip.Value.ToString() );
        }

        // BuildUri combines the client's base URL, the path and the query parameters added above,
        // so the log shows the full address that is requested.
        _apiRequestsHelper.LogRequest( getClientsRestRequest, _client.BuildUri( getClientsRestRequest ).ToString() );

        RestResponse restResponse = await _restSharpHelper.ExecuteAsync( _client, getClientsRestRequest );

        _apiRequestsHelper.LogResponse( restResponse );

        int? totalItems = default;
        // The header name must match "Total-Items" exactly. A value of "250" gives TotalItems 250,
        // while a missing header or a non-numeric value such as "abc" leaves it null.
        HeaderParameter? totalItemHeader = restResponse.Headers?.FirstOrDefault( h => h.Name == "Total-Items" );
        if( totalItemHeader != null )
        {
            if( int.TryParse( totalItemHeader.Value?.ToString(), out int value ) )
            {
                totalItems = value;
            }
        }

        // Unlike GetClientAsync, this result also carries the raw Content and the parsed total
        // count.
        var datevApiResponse = new DatevApiResponse
        {
            Content = restResponse.Content,
            StatusCode = restResponse.StatusCode,
            StatusDescription = restResponse.StatusDescription,
            IsSuccessful = restResponse.IsSuccessful,
            ErrorMessage = restResponse.ErrorMessage,
            TotalItems = totalItems
        };

        switch( restResponse.StatusCode )
        {
            case HttpStatusCode.OK:
                // The OK body is read as a JSON array of clients; the null-forgiving operator
                // assumes a 200 response always has content.
                var apiClients = JsonConvert.DeserializeObject<List<DatevApiClientV2>>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = new GetClientsV2Response { ApiClients = apiClients };
                break;
            case HttpStatusCode.BadRequest:
                // The 400 and 401 results are created empty without reading the body. The 403,
                // 405, 406, 500 and 503 bodies are deserialized into their typed objects, so
                // malformed JSON in those bodies throws.
                datevApiResponse.ResponseForStatus = new ApiResponse400();
                break;
            case HttpStatusCode.Unauthorized:
                datevApiResponse.ResponseForStatus = new ApiResponse401();
                break;
            case HttpStatusCode.Forbidden:
                var responseObject403 = JsonConvert.DeserializeObject<ApiResponse403>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject403;
                break;
            case HttpStatusCode.MethodNotAllowed:
                var responseObject405 = JsonConvert.DeserializeObject<ApiResponse405>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject405;
                break;
            case HttpStatusCode.NotAcceptable:
                var responseObject406 = JsonConvert.DeserializeObject<ApiResponse406>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject406;
                break;
            case HttpStatusCode.InternalServerError:
                var responseObject500 = JsonConvert.DeserializeObject<ApiResponse500>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject500;
                break;
            case HttpStatusCode.ServiceUnavailable:
                var responseObject503 = JsonConvert.DeserializeObject<ApiResponse503>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject503;
                break;
        }

        // Runs after the status mapping, so it is reached only if no deserialization above has
        // thrown.
        LogResponseResult( restResponse );

        return datevApiResponse;
    }

    public async Task<IDatevApiResponse> GetClientAsync( string accessToken, string clientId )
    {
        _log.Info( $"GetClientAsync( clientId: '{clientId}' )" );

        // The id is substituted by plain text replacement of CLIENT_ID_REPLACEMENT in the path.
        // This works only while that constant equals the "{CLIENT-ID}" placeholder, and the id is
        // inserted without escaping.
        string datevAccountingClientIdGetEndpoint = GET_CLIENT_ENDPOINT.Replace( CLIENT_ID_REPLACEMENT, clientId );
        RestRequest getClientRestRequest = _restSharpHelper.CreateDatevRestRequest( datevAccountingClientIdGetEndpoint, Method.Get, DatevApiClientId, accessToken );

        _apiRequestsHelper.LogRequest( getClientRestRequest, _client.BuildUri( getClientRestRequest ).ToString() );
        RestResponse restResponse = await _restSharpHelper.ExecuteAsync( _client, getClientRestRequest );

        _apiRequestsHelper.LogResponse( restResponse );

        // Content and TotalItems are not copied here, so callers get the client only through
        // ResponseForStatus.
        var datevApiResponse = new DatevApiResponse
        {
            StatusCode = restResponse.StatusCode,
            StatusDescription = restResponse.StatusDescription,
            IsSuccessful = restResponse.IsSuccessful,
            ErrorMessage = restResponse.ErrorMessage
        };

        // The mapped statuses differ from the list call: 404 has a case and 400 does not, so a 400
        // here leaves ResponseForStatus unset.
        switch( restResponse.StatusCode )
        {
            case HttpStatusCode.OK:
                // The OK body is read as a single JSON object rather than an array.
                var apiClient = JsonConvert.DeserializeObject<DatevApiClientV2>( restResponse.Content! );
                var getAccountingClientByIdResponse = new GetClientV2Response { ApiClient = apiClient };
                datevApiResponse.ResponseForStatus = getAccountingClientByIdResponse;
                break;
            case HttpStatusCode.Unauthorized:
                datevApiResponse.ResponseForStatus = new ApiResponse401();
                break;
            case HttpStatusCode.Forbidden:
                var responseObject403 = JsonConvert.DeserializeObject<ApiResponse403>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject403;
                break;
            case HttpStatusCode.NotFound:
                // The 404 result is created empty, like 401, without reading the body.
                datevApiResponse.ResponseForStatus = new ApiResponse404();
                break;
            case HttpStatusCode.MethodNotAllowed:
                var responseObject405 = JsonConvert.DeserializeObject<ApiResponse405>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject405;
                break;
            case HttpStatusCode.NotAcceptable:
                var responseObject406 = JsonConvert.DeserializeObject<ApiResponse406>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject406;
                break;
            case HttpStatusCode.InternalServerError:
                var responseObject500 = JsonConvert.DeserializeObject<ApiResponse500>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject500;
                break;
            case HttpStatusCode.ServiceUnavailable:
                var responseObject503 = JsonConvert.DeserializeObject<ApiResponse503>( restResponse.Content! );
                datevApiResponse.ResponseForStatus = responseObject503;
                break;
        }

        LogResponseResult( restResponse );

        return datevApiResponse;
    }

    #endregion IAccountingClients
}
