/*
 * Adapts the generic OAuth2 base for Google. It supplies the client credentials, the
 * authorization, revocation, token and user-info endpoints, and the requested scope, which the
 * base class reads through the overridden properties. Both token requests defer entirely to the
 * base implementation. Each then overwrites RefreshTokenExpiresIn with 999999999 on any non-null
 * result. The browser property rejects WebView2, so callers must pick another
 * AuthenticationBrowser.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models;
using Evdanor.ApiAuthentication.Models.Google;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums.Api;

namespace Evdanor.ApiAuthentication;

public class GoogleAuth : OAuth2<GoogleApiUserInfo>, IGoogleAuth
{
    private readonly ILogger _log;

    private const string CLIENT_ID = "YOUR_GOOGLE_CLIENT_ID";
    private const string CLIENT_SECRET = "YOUR_GOOGLE_CLIENT_SECRET";
    protected override string ClientId => CLIENT_ID;
    protected override string ClientSecret => CLIENT_SECRET;

    private const string AUTHORIZATION_ENDPOINT = "https://accounts.google.com/o/oauth2/v2/auth";
    protected override string AuthorizationRequestUri => AUTHORIZATION_ENDPOINT;

    private const string REVOKE_TOKEN_ENDPOINT = "https://oauth2.googleapis.com/revoke";
    protected override string RevocationRequestUri => REVOKE_TOKEN_ENDPOINT;

    /// <summary>
    /// Relative path, unlike the absolute authorization and revocation URIs above.
    /// </summary>
    private const string TOKEN_ENDPOINT = "/oauth2/v4/token";
    protected override string TokenRequestUri => TOKEN_ENDPOINT;

    private const string API_BASE_URL = "https://www.googleapis.com";
    private const string USER_INFO_ENDPOINT = "/oauth2/v3/userinfo";

    private AuthenticationBrowser _authenticationBrowser;

    /// <summary>
    /// The value is already percent-encoded and is returned exactly as written, with no further
    /// encoding applied here.
    /// </summary>
    protected override string Scope => "openid profile https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fdrive%20https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fdrive.appdata%20https%3A%2F%2Fwww.googleapis.com%2Fauth%2Fdrive.file&openid.realm";

    /// <summary>
    /// Backed by _authenticationBrowser, which keeps its default value until the setter accepts a
    /// value.
    /// </summary>
    public override AuthenticationBrowser AuthenticationBrowser
    {
        get => _authenticationBrowser;
        set
        {
            // Setting WebView2 throws and leaves the current value unchanged.
            if(value == AuthenticationBrowser.WebView2)
                throw new Exception($"{nameof(AuthenticationBrowser.WebView2)} browser is not compatible with {nameof(GoogleAuth)}");
            _authenticationBrowser = value;
        }
    }

    protected override string ApiBaseUrl { get; } = "https://www.googleapis.com";
    protected override string ApiTokenEndpoint { get; } = "/oauth2/v4/token";
    protected override string ApiUserInfoEndpoint { get; } = "/oauth2/v3/userinfo";

    public GoogleAuth(ILogger logger) : base(logger)
    {
        // The base constructor has already received the same logger before this null check runs.
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    protected override async Task<TokenResponse> RequestAccessTokenAsync2(string? code, string codeVerifier, string redirectUrl)
    {
        var tokenResponse = await base.RequestAccessTokenAsync2(code, codeVerifier, redirectUrl);
        if (tokenResponse == null)
            return null;
        // The fixed value replaces whatever the base parsed, so callers see the same refresh
        // lifetime on every successful exchange.
        tokenResponse.RefreshTokenExpiresIn = 999999999;
        return tokenResponse;
    }

    /// <summary>
    /// Refresh-token path; it applies the same post-processing as the code exchange above.
    /// </summary>
    public override async Task<TokenResponse?> RequestAccessTokenAsync(string refreshToken)
    {
        var tokenResponse = await base.RequestAccessTokenAsync(refreshToken);
        if (tokenResponse == null)
            return null;
        tokenResponse.RefreshTokenExpiresIn = 999999999;
        return tokenResponse;
    }
}
