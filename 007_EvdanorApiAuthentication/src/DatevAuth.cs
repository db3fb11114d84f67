/*
 * Configures the shared OAuth2 sign-in flow for DATEV. The endpoint mode picks the production or
 * sandbox hosts, and the openid-configuration read from that host supplies the authorize, token,
 * userinfo and revocation URLs. The authentication type picks the API scope. RunAsync and
 * RequestAccessTokenAsync load that configuration first and then hand over to the base class.
 * Token responses coming back from the base get a default refresh token lifetime when DATEV names
 * none, and each authorization request gets an extra nonce.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models;
using Evdanor.ApiAuthentication.Models.Datev;
using Evdanor.ApiAuthentication.Models.Exceptions;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Enums.Datev;

namespace Evdanor.ApiAuthentication;

/// <summary>
/// "Login mit DATEV": OpenID Connect authorization code flow with PKCE against DATEV's production
/// or sandbox sign-in. The endpoints come from DATEV's openid-configuration, read before the first
/// login, refresh or revocation; the scope follows the DATEV API the type is used for.
/// </summary>
public class DatevAuth : OAuth2<DatevApiUserInfo>, IDatevAuth
{
    private readonly ILogger _log;
    /// <summary>
    /// Holds the app's client id and secret. ClientId and ClientSecret read it on each access, so
    /// credentials set later through SetDatevApiAppCredentials take effect for the requests that
    /// follow.
    /// </summary>
    private readonly IDatevApiAppCredentials _datevApiAppCredentials;

    private const string DISCOVERY_DOCUMENT_ENDPOINT = "https://login.datev.de/openid/.well-known/openid-configuration";
    private const string DISCOVERY_DOCUMENT_ENDPOINT_SANDBOX = "https://login.datev.de/openidsandbox/.well-known/openid-configuration";

    private const string API_BASE_URL = "https://api.datev.de";
    private const string API_BASE_URL_SANDBOX = "https://sandbox-api.datev.de";

    /// <summary>
    /// DATEV's refresh token lifetimes, used when the token response names none: 11 hours, or
    /// 2 years with offline access.
    /// </summary>
    private const int REFRESH_TOKEN_LIFETIME = 11 * 60 * 60;
    /// <summary>
    /// 2 × 365 × 24 × 60 × 60 = 63,072,000 seconds; the 11-hour value above is 39,600 seconds.
    /// </summary>
    private const int REFRESH_TOKEN_LIFETIME_OFFLINE_ACCESS = 2 * 365 * 24 * 60 * 60;

    private DatevEndPointMode _datevEndPointMode;

    public DatevEndPointMode DatevEndPointMode
    {
        get => _datevEndPointMode;
        set
        {
            // Another mode means other endpoints, so the configuration is read again.
            if (_datevEndPointMode != value) DatevOpenidConfiguration = null;
            _datevEndPointMode = value;
        }
    }

    public DatevAuthenticationType DatevAuthenticationType { get; set; }

    public DatevAuthenticationMode DatevAuthenticationMode { get; set; }

    /// <summary>
    /// When true, the scope asks for offline access, and a missing refresh token lifetime defaults
    /// to two years instead of 11 hours.
    /// </summary>
    public bool OfflineAccess { get; set; } = true;

    /// <summary>
    /// Appended as the last scope word when offline access is on; an empty value leaves it out.
    /// </summary>
    public string OfflineAccessClientId { get; set; } = "offline_access";

    public string Profile
    {
        // The property keeps no value of its own; it passes reads and writes through to
        // BrowserHelper.Profile.
        get => BrowserHelper.Profile;
        set => BrowserHelper.Profile = value;
    }

    public DatevOpenidConfiguration? DatevOpenidConfiguration { get; private set; }

    protected override string ClientId => _datevApiAppCredentials.ClientId;
    protected override string ClientSecret => _datevApiAppCredentials.ClientSecret;

    /// <summary>
    /// Sandbox mode picks the openidsandbox path; every other mode uses production.
    /// </summary>
    protected override string DiscoveryDocumentEndpoint =>
        DatevEndPointMode == DatevEndPointMode.Sandbox ? DISCOVERY_DOCUMENT_ENDPOINT_SANDBOX : DISCOVERY_DOCUMENT_ENDPOINT;

    protected override string ApiBaseUrl => DatevEndPointMode == DatevEndPointMode.Sandbox ? API_BASE_URL_SANDBOX : API_BASE_URL;

    // The token and userinfo endpoints are on the API host, not on the issuer's.
    protected override string[] AdditionalEndpointBaseAddresses => [ApiBaseUrl];

    /// <summary>
    /// ID tokens are checked against the app's own client id as their audience.
    /// </summary>
    protected override string ValidAudience => ClientId;

    /// <summary>
    /// All five URLs stay null until the openid-configuration has been loaded, and they become null
    /// again after the endpoint mode changes.
    /// </summary>
    protected override string AuthorizationRequestUri => DatevOpenidConfiguration?.AuthorizationEndpoint;
    protected override string ApiTokenEndpoint => DatevOpenidConfiguration?.TokenEndpoint;
    protected override string TokenRequestUri => DatevOpenidConfiguration?.TokenEndpoint;
    protected override string ApiUserInfoEndpoint => DatevOpenidConfiguration?.UserInfoEndpoint;
    protected override string RevocationRequestUri => DatevOpenidConfiguration?.RevocationEndpoint;

    protected override string Scope
    {
        get
        {
            // Example: UnternehmenOnline with offline access on gives SCOPE followed by " email
            // accounting:clients:read accounting:documents offline_access".
            var scope = SCOPE + " email " + GetApiScope(DatevAuthenticationType);
            if (OfflineAccess && !string.IsNullOrEmpty(OfflineAccessClientId)) scope += " " + OfflineAccessClientId;
            return scope;
        }
    }

    public DatevAuth(ILogger logger, DatevAuthenticationType datevAuthenticationType, DatevEndPointMode datevEndPointMode) : base(logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _datevApiAppCredentials = new DatevApiAppCredentials(_log);

        DatevAuthenticationType = datevAuthenticationType;
        // Sets the field directly, because the configuration is still null at construction, so the
        // setter's reset would have nothing to clear.
        _datevEndPointMode = datevEndPointMode;
    }

    /// <summary>
    /// The DATEV APIs each type calls (011): Unternehmen online through accounting-documents,
    /// Meine Steuern through mytax-income-tax-documents, Personnel through hr-documents, master
    /// clients through master-data-master-clients.
    /// </summary>
    private static string GetApiScope(DatevAuthenticationType datevAuthenticationType)
    {
        switch (datevAuthenticationType)
        {
            case DatevAuthenticationType.UnternehmenOnline:
                return "accounting:clients:read accounting:documents";
            case DatevAuthenticationType.MeineSteuern:
                return "my-tax:income-tax-documents";
            case DatevAuthenticationType.Personnel:
                return "hr:documents";
            case DatevAuthenticationType.MasterDataMasterClients:
                return "master-data:master-clients";
            default:
                // A type that is not listed adds no API scope, leaving only the base scope, email
                // and the offline part.
                return "";
        }
    }

    public void SetDatevApiAppCredentials(DatevCredentialsApp datevCredentialsApp)
    {
        _datevApiAppCredentials.SetDatevApiAppCredentials(datevCredentialsApp);
    }

    public override async Task RunAsync()
    {
        await LoadDatevOpenidConfigurationAsync();
        await base.RunAsync();
    }

    public override async Task<bool> RunAsync(string tokenStorageFile, bool forceNewLogin = false)
    {
        await LoadDatevOpenidConfigurationAsync();
        return await base.RunAsync(tokenStorageFile, forceNewLogin);
    }

    protected override string CreateAuthorizationRequest(string redirectUri, string state, string codeChallenge)
    {
        _log.Info($"{nameof(CreateAuthorizationRequest)}( datevAuthenticationType: '{DatevAuthenticationType}', datevAuthenticationMode: '{DatevAuthenticationMode}' )");

        // A fresh nonce is appended to every authorization URL that the base class builds.
        return base.CreateAuthorizationRequest(redirectUri, state, codeChallenge) + $"&nonce={OAuth2Helper.GenerateNonce(32)}";
    }

    protected override async Task<TokenResponse> RequestAccessTokenAsync2(string code, string codeVerifier, string redirectUrl)
    {
        // Covers the code-for-token exchange of a first login, so its response also gets a default
        // refresh token lifetime.
        return SetRefreshTokenLifetime(await base.RequestAccessTokenAsync2(code, codeVerifier, redirectUrl));
    }

    public override TokenResponse RequestAccessToken(string refreshToken)
    {
        // Unlike the async overload, this does not read the openid-configuration first; it uses
        // whatever configuration the instance already holds.
        return SetRefreshTokenLifetime(base.RequestAccessToken(refreshToken));
    }

    public override async Task<TokenResponse> RequestAccessTokenAsync(string refreshToken)
    {
        await LoadDatevOpenidConfigurationAsync();
        return SetRefreshTokenLifetime(await base.RequestAccessTokenAsync(refreshToken));
    }

    private TokenResponse SetRefreshTokenLifetime(TokenResponse tokenResponse)
    {
        // Only a missing lifetime is filled in: a value DATEV sent is kept, and a null response
        // passes through unchanged.
        if (tokenResponse != null && tokenResponse.RefreshTokenExpiresIn == null)
            tokenResponse.RefreshTokenExpiresIn = OfflineAccess ? REFRESH_TOKEN_LIFETIME_OFFLINE_ACCESS : REFRESH_TOKEN_LIFETIME;
        return tokenResponse;
    }

    /// <summary>
    /// Reads DATEV's openid-configuration once per endpoint mode.
    /// </summary>
    private async Task LoadDatevOpenidConfigurationAsync()
    {
        // The configuration is cached until DatevEndPointMode changes, so repeated logins and
        // refreshes make one request per mode.
        if (DatevOpenidConfiguration != null) return;

        _log.Info($"{nameof(LoadDatevOpenidConfigurationAsync)}( endpoint: '{DiscoveryDocumentEndpoint}' )");

        var restClient = RestSharpHelper.CreateRestClient(DiscoveryDocumentEndpoint);
        var request = new RestRequest("", Method.Get);
        request.AddHeader("Accept", "application/json");

        var response = await restClient.ExecuteAsync(request);

        _log.Result(response.IsSuccessful, "response result");

        // An empty body also counts as unreachable, so the configuration is never set from an
        // empty response.
        if (!response.IsSuccessful || string.IsNullOrEmpty(response.Content))
            throw new DatevNotReachableException($"DATEV openid-configuration not reachable: '{DiscoveryDocumentEndpoint}' ({response.StatusCode} {response.ErrorMessage})");

        DatevOpenidConfiguration = JsonConvert.DeserializeObject<DatevOpenidConfiguration>(response.Content);
    }
}
