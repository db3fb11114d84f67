/*
 * Queries the identity-and-access endpoints for the list of users, the current user and the list
 * of groups. A basic-auth RestSharp client is built once in the constructor and shared by all
 * three methods. Each method builds and logs a GET request, executes it through the helper and
 * logs the response. It then hands the response to the inherited HandleResponse with a callback
 * that deserializes the JSON body. The two list calls receive a wrapper object and unwrap only its
 * Resources collection; the current-user call receives a single user object.
 */
using Evdanor.Logging.Models.Enums;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal;
using Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal.Responses;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using System.Net;
using System.Threading.Tasks;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests;

internal class IdentityAndAccessManagement : ApiRequestBase, IIdentityAndAccessManagement
{
    public const string GET_USERS_ENDPOINT = "/datev/api/iam/v1/Users";
    public const string GET_USERS_ME_ENDPOINT = "/datev/api/iam/v1/Users/me";
    public const string GET_GROUPS_ENDPOINT = "/datev/api/iam/v1/Groups";
    
    /// <summary>
    /// Assigned by Init during construction from the inherited base URL and credentials, then
    /// reused by every method here.
    /// </summary>
    private IRestClient _client;

    public IdentityAndAccessManagement(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
    {
        Init();
    }

    private void Init()
    {
        _client = _restSharpHelper.CreateRestClientWithBasicAuth(DatevApiBaseUrl, HttpAuthUsername, HttpAuthPassword);
    }

    /// <summary>
    /// This API Request can be used to request a list of available users.
    /// </summary>
    /// <returns>HttpStatusCode.OK with collection of ScimDatevUser (json object)</returns>
    public async Task<IDatevApiResponse> GetUsersAsync()
    {
        _log.Verbose($"{nameof(GetUsersAsync)}()");
        
        // This path returns all users inside a SCIM list wrapper, not a bare array.
        var request = new RestRequest(GET_USERS_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // If the body deserializes to null, for example when it is empty or the literal null,
            // the null-conditional leaves DatevUsers null instead of throwing.
            var resultDatevUser = JsonConvert.DeserializeObject<ScimListResponseDatevUser?>(response.Content);
            apiResponse.ResponseForStatus = new GetUsersResponse200
            {
                DatevUsers = resultDatevUser?.Resources
            };
        });
    }

    /// <summary>
    /// This API Request can be used to request the current user.
    /// </summary>
    /// <returns>HttpStatusCode.OK with ScimDatevUser (json object)</returns>
    public async Task<IDatevApiResponse> GetUsersMeAsync()
    {
        _log.Verbose($"{nameof(GetUsersMeAsync)}()");
        
        // The /me path returns a single user object, so no wrapper needs unwrapping.
        var request = new RestRequest(GET_USERS_ME_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // The deserialized user is stored as is and may be null.
            var resultDatevUser = JsonConvert.DeserializeObject<ScimDatevUser?>(response.Content);
            apiResponse.ResponseForStatus = new GetUsersMeResponse200
            {
                DatevUser = resultDatevUser
            };

            // Writes the raw body only at Debug verbosity; the users-list call has no such log
            // line.
            _log.Verbose($"OK! content: {content}", VerbosityLevel.Debug);
        });
    }

    /// <summary>
    /// This API Request can be used to request a list of available groups.
    /// </summary>
    /// <returns>HttpStatusCode.OK with collection of DatevGroup (json object)</returns>
    public async Task<IDatevApiResponse> GetGroupsAsync()
    {
        _log.Verbose($"{nameof(GetGroupsAsync)}()");

        var request = new RestRequest(GET_GROUPS_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // Groups use the same wrapper shape as users; Resources is unwrapped, and a null
            // wrapper leaves DatevGroups null.
            var resultDatevGroup = JsonConvert.DeserializeObject<ScimListResponseDatevGroup?>(response.Content);
            apiResponse.ResponseForStatus = new GetGroupsResponse200
            {
                DatevGroups = resultDatevGroup?.Resources
            };

            _log.Verbose($"OK! content: {content}", VerbosityLevel.Debug);
        });
    }
}
