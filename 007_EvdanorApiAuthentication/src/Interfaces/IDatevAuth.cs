using System.Net;
using Evdanor.ApiAuthentication.Models;
using Evdanor.ApiAuthentication.Models.Datev;
using Evdanor.ApiAuthentication.Models.TokenStorage;
using Evdanor.Models.Datev;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Enums.Datev;

namespace Evdanor.ApiAuthentication.Interfaces;

/// <summary>
/// Returns the user's choice after an authentication timeout, whether to repeat or to cancel.
/// </summary>
public delegate bool RepeatOrCancelAuthentification();

public interface IDatevAuth
{
    #region Properties

    /// <summary>
    /// Called once TimeoutCancelAuthentification elapses; when null no choice can be asked of the
    /// user.
    /// </summary>
    RepeatOrCancelAuthentification? RepeatOrCancelAuthentificationAfterTimeout { get; set; }

    /// <summary>
    /// Returns TRUE when the authentication is running, otherwise FALSE. Returns via event the changes.
    /// </summary>
    event EventHandler<bool>? AuthentificationRunningChanged;

    /// <summary>
    /// Allows to check, which cancellation is active. The shown cancellation dialog or the code to get at least and refresh token.
    /// </summary>
    CancellationTokenSource CancellationTokenSource { get; }

    /// <summary>
    /// Allows use of proxy server, when set. Useful in corporate enviroments.
    /// </summary>
    IWebProxy? Proxy { get; set; }

    /// <summary>
    /// User gets prompted for a choice, which type of default browser should be used. Useful, for example, if multiple Datev profiles should be used.<br/>
    /// Also used to allow the selection of a WebView2 control with certificates selection.
    /// </summary>
    AuthenticationBrowser AuthenticationBrowser { get; set; }

    /// <summary>
    /// Used to define the desired browser.
    /// </summary>
    BrowserName CustomBrowserName { get; set; }

    /// <summary>
    /// Check Datev manual, which mode should be used. Production or Integration. Right now (02/2020), "integration" begins with an "i" in the service URI.
    /// </summary>
    DatevEndPointMode DatevEndPointMode { get; set; }

    /// <summary>
    /// Used to define the Datev client complexity, when Datev has splitted the access to the API.
    /// </summary>
    DatevAuthenticationType DatevAuthenticationType { get; set; }

    /// <summary>
    /// Two different modes, the user can run the authentication. Login via browser, which will generate a code for the access token and a refresh token.<br/>
    /// OR run the authentication with user credentials. The latter one is not possible in public clients, like native apps, or javascript browser solutions.
    /// </summary>
    DatevAuthenticationMode DatevAuthenticationMode { get; set; }

    /// <summary>
    /// Returns and sets if offline access is requested from Datev. May differ from value of client app in "GetOfflineAccess { set;}"
    /// </summary>
    bool OfflineAccess { get; set; }

    /// <summary>
    /// Possibility to set an offline client id. In earlier client stood: 'offline_access'.<br/>
    /// Returns and sets offline access client id, when property "GetOfflineAccess" returns TRUE.
    /// </summary>
    string OfflineAccessClientId { get; set; }

    /// <summary>
    /// Multiple local accounts can be added to the desktop environment from Datev. The profile name is the persons email name OR 'Datev Identity', when logged in with entering 
    /// the email address and password on the Datev login page, instead of choosing an application account. Can be taken from the browser profile, when loggin in and stays longer logged in.
    /// </summary>
    /// <returns>Returns the current used profile.</returns>
    string Profile { get; set; }

    /// <summary>
    /// Sets the Webview2 UserData folder path for the created WebView2 control.
    /// </summary>
    string WebView2UserDataFolderPath { set; }

    /// <summary>
    /// Returns object, when endpoint response was successful.
    /// </summary>
    DatevOpenidConfiguration? DatevOpenidConfiguration { get; }

    /// <summary>
    /// Returns the tokens.
    /// </summary>
    TokenResponse TokenResponse { get; }

    /// <summary>
    /// Defines, when to trigger the user to repeat or cancel the authentication manually in the browser. When cancelling, the program start will be cancelled.
    /// </summary>
    int TimeoutCancelAuthentification { get; set; }

    /// <summary>
    /// Returns, when WebView2 Control has a selection set for choosing the certificate for the authentication.
    /// </summary>
    bool EnableWebView2CertificateSelection { get; set; }

    /// <summary>
    /// Returns the selected index or allows to explicitly select a certificate by index from the multiple certificates given to WebView2 control.
    /// </summary>
    int SelectedWebView2CertificateIndex { get; set; }

    /// <summary>
    /// Enables/disables token validation. <br/>
    /// Get and refresh token requests are validated against iss, aud, nonce.<br/>
    /// Refresh tokens are validated slightly different than the
    /// get tokens. The refresh token are per se longer valid than the access token.
    /// </summary>
    bool EnableTokenValidation { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// App credentials set here are used by the later login and token requests.
    /// </summary>
    void SetDatevApiAppCredentials(DatevCredentialsApp datevCredentialsApp);

    /// <summary>
    /// Materialize response. Code gets entered from user.
    /// </summary>
    Task RunAsync();

    /// <summary>
    /// Runs authentication with OIDC authorization code flow and PKCE. 
    /// </summary>
    /// <param name="tokenStorageFile">Path to token storage file.</param>
    /// <param name="forceNewLogin">True to force a new log in.</param>
    Task<bool> RunAsync(string tokenStorageFile, bool forceNewLogin = false);

    /// <summary>
    /// Loads tokens from a encrypted token strorage file. 
    /// </summary>
    /// <param name="tokenStorageFile">Token storage JSON file path.</param>
    TokenInfo? LoadToken(string tokenStorageFile);

    /// <summary>
    /// Clears cached tokens.
    /// </summary>
    void ResetTokens();

    /// <summary>
    /// Prepares the authentication before StartAuthenticationAsync runs the login.
    /// </summary>
    Task InitAuthenticationAsync();

    /// <summary>
    /// Runs desktop authentication code. Uses a temporary opened port. Must be opened in the settings at the Datev App settings, at the API.
    /// </summary>
    Task StartAuthenticationAsync();

    /// <summary>
    /// To check, if access token is expired. On unexpected expired token should must be 10 minutes.
    /// </summary>
    bool IsAccessTokenExpired();

    /// <summary>
    /// Refresh tokens stay valid longer than access tokens, so this can be false while the access
    /// token has expired.
    /// </summary>
    bool IsRefreshTokenExpired();

    /// <summary>
    /// Returns a valid access token, refreshing it when it has expired.
    /// </summary>
    Task<string> GetAccessTokenAsync();

    /// <summary>
    /// Refreshes invalid access token with given refresh token. Saves the new tokens in json format to the users app data folder.
    /// </summary>
    Task<TokenResponse> RequestAccessTokenAsync(string refreshToken);

    /// <summary>
    /// Fetches user info for the given access token; the three variants differ in how the result is
    /// delivered.
    /// </summary>
    Task GetUserInfoAsync(string accessToken);

    Task GetUserInfoAsync2(string accessToken);

    /// <summary>
    /// Only this variant returns the user info to the caller.
    /// </summary>
    Task<DatevApiUserInfo> GetUserInfoAsync3(string accessToken);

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

    #endregion
}
