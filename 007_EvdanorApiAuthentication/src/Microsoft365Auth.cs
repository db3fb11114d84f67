/*
 * Requests Microsoft identity platform tokens for a tenant by posting form-encoded grants to its
 * v2.0 token endpoint, using a new HttpClient per call. GetAccessTokenAsync uses the
 * client-credentials grant and stores its arguments in fields. A non-null scope replaces the
 * stored one and stays in effect for later calls. Authenticate uses the password grant with that
 * stored scope.
 */
using System.Net.Http.Headers;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models.Microsoft;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ApiAuthentication;

[Obsolete]
public class Microsoft365Auth : OAuth2<Microsoft365ApiUserInfo>, IMicrosoft365Auth
{
    private readonly ILogger _log;

    public Microsoft365Auth(ILogger logger) : base(logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    //https://learn.microsoft.com/en-gb/exchange/client-developer/legacy-protocols/how-to-authenticate-an-imap-pop-smtp-application-by-using-oauth
    private string? _tenantId;
    private string? _clientId;
    private string? _clientSecret;
    /// <summary>
    /// Default scope, used until GetAccessTokenAsync receives a non-null scope.
    /// </summary>
    private string? _scope = "https://outlook.office365.com/.default";

    public async Task<M365AccessToken> GetAccessTokenAsync(string? clientId, string? clientSecret, string? tenantId, string? scope = null)
    {
        // Every call overwrites the stored tenant, client id and secret, even with null.
        _tenantId = tenantId!;
        _clientId = clientId;
        _clientSecret = clientSecret;
        if (scope != null)
        {
            _scope = scope;
        }

        // A null tenant interpolates as an empty string, leaving an empty path segment before
        // "/oauth2".
        var url = $"https://login.microsoftonline.com/{_tenantId}/oauth2/v2.0/token";
        Dictionary<string, string> keyValuePairs = new()
        {
            { "grant_type", "client_credentials" }, { "scope", _scope! }, { "client_id", _clientId! },
            { "client_secret", _clientSecret! }
        };

        using HttpClient client = new();
        var response = await client.PostAsync(url, new FormUrlEncodedContent(keyValuePairs!));

        var json = await response.Content.ReadAsStringAsync();
        // The body is read before the status check so that a failure message can include the raw
        // response alongside the numeric status code.
        if (!response.IsSuccessStatusCode)
        {
            throw new HttpRequestException($"Token request failed ({(int)response.StatusCode}): {json}");
        }

        var m365AccessToken = JsonConvert.DeserializeObject<M365AccessToken>(json)!;

        // Subtracts the expiration from the current local time; only the millisecond component of
        // that span is logged.
        var dif = DateTime.Now - m365AccessToken.AccessTokenExpiration;

        _log.Debug($"TokenLifetime: {dif.Milliseconds}ms");

        return m365AccessToken;
    }

    public async Task<string> Authenticate(string tenantId, string cientId, string clientSecret, string user, string password, CancellationToken cancellationToken)
    {
        var url = $"https://login.microsoftonline.com/{tenantId}/oauth2/v2.0/token";
        // Uses the scope stored in the field, so the default or the last non-null scope given to
        // GetAccessTokenAsync.
        Dictionary<string, string> keyValuePairs = new()
        {
            { "grant_type", "password" }, { "scope", _scope! }, { "client_id", cientId },
            { "client_secret", clientSecret }, { "username", user }, { "password", password }
        };

        using HttpClient client = new();
        var response = await client.PostAsync(url, new FormUrlEncodedContent(keyValuePairs), cancellationToken);

        var json = await response.Content.ReadAsStringAsync(cancellationToken);

        // Returns the parsed AccessToken without inspecting the status code; a null
        // deserialization result yields null.
        return JsonConvert.DeserializeObject<M365AccessToken>(json)?.AccessToken;
    }
}
