/*
 * Declares the Google OAuth login: running the whole flow, optionally backed by a token storage
 * file and forced to log in anew, or calling the init and start steps separately; then getting
 * access tokens, checking expiry, fetching user info and revoking tokens.
 */
using System.Net;
using Evdanor.ApiAuthentication.Models;
using Evdanor.ApiAuthentication.Models.Google;
using Evdanor.Models.Enums.Api;

namespace Evdanor.ApiAuthentication.Interfaces;

public interface IGoogleAuth
{
    IWebProxy? Proxy { get; set; }

    AuthenticationBrowser AuthenticationBrowser { get; set; }

    TokenResponse? TokenResponse { get; }

    Task RunAsync();
    Task<bool> RunAsync(string tokenStorageFile, bool forceNewLogin = false);

    Task InitAuthenticationAsync();

    Task StartAuthenticationAsync();

    Task<string> GetAccessTokenAsync();

    /// <summary>
    /// Installs tokens obtained elsewhere as the current TokenResponse, which is nullable until a
    /// login or such a call sets it.
    /// </summary>
    void SetLoadedToken(TokenResponse tokenResponse);

    bool IsAccessTokenExpired();

    bool IsRefreshTokenExpired();

    Task GetUserInfoAsync(string accessToken);
    Task GetUserInfoAsync2(string accessToken);
    Task<GoogleApiUserInfo?> GetUserInfoAsync3(string accessToken);

    #region Revoke

    /// <summary>
    /// Revoke access and refresh token.
    /// </summary>
    bool RevokeTokens(string accessToken, string refreshToken);

    /// <summary>
    /// Revokes a refresh or access token.
    /// </summary>
    bool RevokeToken(string token, string tokenTypeHint = null);

    #endregion
}
