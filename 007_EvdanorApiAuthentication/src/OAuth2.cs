/*
 * Runs an OAuth 2.0 authorization-code login with PKCE for a desktop client. A loopback
 * HttpListener on a free port receives the redirect from a system, custom or WebView2 browser; the
 * code is exchanged for tokens, and the ID token can be checked against keys from the OpenID
 * discovery document. RunAsync is the entry point: it skips work while the in-memory access token
 * is valid and waits out a run already holding the static running flag. With a storage file, it
 * reloads the refresh token, then either refreshes it or falls back to a browser login, and saves
 * the new refresh token. GetAccessTokenAsync is the per-call accessor that refreshes or logs in
 * again once expirations pass. Cancellation goes through one shared CancellationTokenSource that
 * the timeout watcher, the browser-closed handler and TryCancelAuthentication trigger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel;
using IdentityModel.Client;
using TokenResponse = Evdanor.ApiAuthentication.Models.TokenResponse;
using Microsoft.IdentityModel.Tokens;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.ApiAuthentication.Helper;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models;
using Evdanor.ApiAuthentication.Models.Datev;
using Evdanor.ApiAuthentication.Models.TokenStorage;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Models.Api;

namespace Evdanor.ApiAuthentication;

/// <summary>
/// TUserInfo is the type GetUserInfoAsync3 deserializes into. The flag behind
/// IsAuthenticationRunning is static, so every instance of the same closed type shares it,
/// including all subclasses of one OAuth2&lt;X&gt;. A login on one of them makes RunAsync on the
/// others wait.
/// </summary>
public abstract class OAuth2<TUserInfo> where TUserInfo : ApiUserInfo
{
    #region Events

    /// <summary>
    ///     Gets called when ever the value of IsAuthenticationRunning changed (true = started, false = finished/canceled)
    /// </summary>
    public event EventHandler<bool> AuthentificationRunningChanged;

    /// <summary>
    /// The sender is the type object rather than the instance, so handlers cannot tell which
    /// instance changed the shared flag.
    /// </summary>
    private void OnAuthentificationRunningChanged(bool e)
    {
        AuthentificationRunningChanged?.Invoke(typeof(OAuth2<TUserInfo>), e);
    }

    #endregion

    #region Fields

    private readonly ILogger _log;
    /// <summary>
    /// Supplies the state and code-verifier values, the S256 code challenge and the loopback port
    /// used in StartAuthenticationAsync.
    /// </summary>
    internal readonly IOAuth2Helper OAuth2Helper;
    /// <summary>
    /// Builds every RestSharp client in this class and receives the Proxy and Timeout values.
    /// </summary>
    protected readonly IRestSharpHelper RestSharpHelper;
    /// <summary>
    /// Opens and closes the login browser; Init subscribes to its BrowserClosedEvent.
    /// </summary>
    internal readonly IBrowserHelper BrowserHelper;

    /// <summary>
    /// Created by LoadToken for the given file, and every SaveTokens call goes through it. Saving
    /// only happens when _tokenStorageFile is set, which RunAsync(file) does right before it calls
    /// LoadToken.
    /// </summary>
    private ITokenStorage _tokenStorage;

    /// <summary>
    /// Sent as response_type, and also used as the query and form key under which the authorization
    /// code travels.
    /// </summary>
    private const string RESPONSE_TYPE = "code";
    private const string RESPONSE_MODE = "query";
    /// <summary>
    /// PKCE method name; the challenge sent with it is the unpadded base64url SHA-256 of the code
    /// verifier.
    /// </summary>
    private const string CODE_CHALLENGE_METHOD = "S256";

    private const string RESPONSE_TITLE = "Authorization finished - please close the browser";
    /// <summary>
    /// Milliseconds passed to setTimeout in the page script, so the window tries to close after 3
    /// seconds.
    /// </summary>
    private const string CLOSE_TIMEOUT = "3000";

    /// <summary>
    /// HTML sent back on the redirect. Its title is RESPONSE_TITLE, which CloseDefaultBrowser later
    /// receives through ResponseTitle, and its onload script calls window.close after
    /// CLOSE_TIMEOUT.
    /// </summary>
    private const string RESPONSE_STRING =
        "<html><head><title>" + RESPONSE_TITLE +
        "</title><meta http-equiv=\"content-type\" content=\"text/html; charset=utf-8\">" +
        "<script type=\"text/javascript\"> function startAutoClose(){ setTimeout(function() { console.log(\"Closing window\");" +
        "\twindow.close(); }, " + CLOSE_TIMEOUT + " ) } </script>" +
        "</head><body " +
        "onload=\"startAutoClose()\">Bitte kehren Sie zur Anwendung zurück. Sie können dieses Fenster schließen." +
        "</body></html>";

    /// <summary>
    /// Space-separated scopes; CreateAuthorizationRequest turns the space into %20.
    /// </summary>
    protected const string SCOPE = "openid profile";
    
    /// <summary>
    /// Proxy and timeout are mirrored into RestSharpHelper by the property setters; the
    /// HttpWebRequest and HttpClient calls in this class do not read them.
    /// </summary>
    private IWebProxy _proxy;
    private TimeSpan _timeout;

    /// <summary>
    /// Written only through IsAuthenticationRunning, so each change raises the running-changed
    /// event.
    /// </summary>
    private static bool _isAuthenticationRunning;

    /// <summary>
    /// Kept as a field so TryCancelAuthentication can abort a pending GetContextAsync from another
    /// thread.
    /// </summary>
    private HttpListener _httpListener;
    /// <summary>
    /// True from the start of StartAuthenticationAsync; the timeout watcher and the browser-closed
    /// handler act only while it is set.
    /// </summary>
    private bool _isBrowserAuthenticationRunning;
    /// <summary>
    /// Set once the redirect has been answered and before the browser is closed, so that closing it
    /// is not taken as a user abort.
    /// </summary>
    private bool _isBrowserAuthenticationFinished;
    /// <summary>
    /// Set only by RunAsync(file). When non-empty, tokens are saved and re-entries use the storage
    /// overload of RunAsync.
    /// </summary>
    private string _tokenStorageFile;

    #endregion

    #region Properties

    protected virtual string ApiTokenValidationEndpoint { get; set; }

    [SuppressMessage("ReSharper", "UnusedAutoPropertyAccessor.Global")]
    public virtual AuthenticationBrowser AuthenticationBrowser { get; set; }

    public virtual BrowserName CustomBrowserName { get; set; }

    /// <summary>
    /// Sent in the authorization URL and token requests, and passed with ClientSecret to every
    /// RestSharp client; derived classes override these values.
    /// </summary>
    protected virtual string ClientId { get; } = "TODO";
    protected virtual string ClientSecret { get; } = "TODO";
    protected virtual string Scope { get; set; } = SCOPE;

    protected virtual string ResponseType { get; } = RESPONSE_TYPE;
    protected virtual string ResponseMode { get; } = RESPONSE_MODE;
    protected virtual string CodeChallengeMethod { get; } = CODE_CHALLENGE_METHOD;

    /// <summary>
    /// Base address for every RestSharp client, and prefix of the HttpWebRequest user-info URL,
    /// which appends ApiUserInfoEndpoint.
    /// </summary>
    protected virtual string ApiBaseUrl { get; } = "TODO";
    /// <summary>
    /// Address of the discovery document that ValidateTokenAsync reads for the issuer and signing
    /// keys.
    /// </summary>
    protected virtual string DiscoveryDocumentEndpoint { get; set; } = "TODO";
    protected virtual string ApiUserInfoEndpoint { get; } = "TODO";
    protected virtual string AuthorizationRequestUri { get; set; } = "TODO";

    /// <summary>
    /// Handed to the discovery policy so endpoints on these extra base addresses are accepted.
    /// </summary>
    protected virtual string[] AdditionalEndpointBaseAddresses { get; set; } = [];

    /// <summary>
    /// Audience the ID token must carry to pass ValidateTokenAsync.
    /// </summary>
    protected virtual string ValidAudience { get; set; } = "TODO";

    /// <summary>
    /// Relative token path used by the RestSharp code exchange and both refresh calls;
    /// TokenRequestUri is used only by the HttpWebRequest exchange.
    /// </summary>
    protected virtual string ApiTokenEndpoint { get; } = "TODO";
    /// <summary>
    /// Target of the POST in RevokeToken.
    /// </summary>
    protected virtual string RevocationRequestUri { get; set; } = "TODO";
    protected virtual string ApiRevokeTokenEndpoint { get; } = "TODO";
    protected virtual string TokenRequestUri { get; } = "TODO";

    protected virtual string ResponseTitle { get; } = RESPONSE_TITLE;
    protected virtual string ResponseString { get; } = RESPONSE_STRING;

    /// <summary>
    ///     Gets or sets the CancellationToken source - you can use it to cancel any running or waiting authentication
    /// </summary>
    public CancellationTokenSource CancellationTokenSource { get; set; } = new();

    /// <summary>
    /// Null before login, after a failed ID-token check and after a forced relogin; an empty
    /// instance after ResetTokens or RevokeTokens.
    /// </summary>
    public TokenResponse TokenResponse { get; private set; }

    public IWebProxy Proxy
    {
        get => _proxy;
        set
        {
            _proxy = value;
            RestSharpHelper.Proxy = _proxy;
        }
    }

    public TimeSpan Timeout
    {
        get => _timeout;
        set
        {
            _timeout = value;
            RestSharpHelper.Timeout = _timeout;
        }
    }

    /// <summary>
    /// When false, tokens from the code exchange are kept and saved without checking the ID token.
    /// </summary>
    public bool EnableTokenValidation { get; set; } = true;

    /// <summary>
    /// Write-only; the value goes straight to BrowserHelper.
    /// </summary>
    public string WebView2UserDataFolderPath
    {
        set => BrowserHelper.WebView2UserDataFolderPath = value;
    }

    /// <summary>
    /// Called after the login timeout; a true result restarts the login and false cancels it.
    /// </summary>
    public RepeatOrCancelAuthentification RepeatOrCancelAuthentificationAfterTimeout { get; set; }

    /// <summary>
    /// Seconds to wait for the redirect; used only with the system default browser and only when
    /// greater than zero.
    /// </summary>
    public int TimeoutCancelAuthentification { get; set; }
    /// <summary>
    /// Copied to BrowserHelper in the constructor and again before each WebView2 start, so changes
    /// made after construction apply to the next login.
    /// </summary>
    public virtual bool EnableWebView2CertificateSelection { get; set; }
    public virtual int SelectedWebView2CertificateIndex { get; set; }

    /// <summary>
    /// Setting it, even to the same value, raises AuthentificationRunningChanged.
    /// </summary>
    private bool IsAuthenticationRunning
    {
        get => _isAuthenticationRunning;
        set
        {
            _isAuthenticationRunning = value;
            OnAuthentificationRunningChanged(value);
        }
    }

    #endregion

    /// <summary>
    ///     Initialize a new OAuth2 instance with custom ILogger
    /// </summary>
    /// <param name="logger">Custom (already initialized) logger that implements ILogger</param>
    protected OAuth2(ILogger logger)
    {
        // A null logger stops construction, since every method logs through _log.
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");

        OAuth2Helper = new OAuth2Helper();
        RestSharpHelper = new RestSharpHelper(_log);
        BrowserHelper = new BrowserHelper(_log, new DefaultApplicationHelper(_log));

        // Here the virtual properties return defaults or a derived override;
        // StartAuthenticationAsync applies later values again.
        BrowserHelper.EnableWebView2CertificateSelection = EnableWebView2CertificateSelection;
        BrowserHelper.SelectedWebView2CertificateIndex = SelectedWebView2CertificateIndex;

        Init();
    }

    private void Init()
    {
        // Subscribed once per instance; the handler cancels a login that the user ends by closing
        // the browser.
        BrowserHelper.BrowserClosedEvent += BrowserHelperOnBrowserClosedEvent;
    }

    /// <summary>
    ///     Start the authentication process
    /// </summary>
    /// <returns></returns>
    public virtual async Task RunAsync()
    {
        _log.Info($"{nameof(RunAsync)}()");

        // If a run holds the shared flag, wait for it; a login it finished on this instance may
        // leave a valid token, which is checked next.
        if (IsAuthenticationRunning)
        {
            _log.Warn("waiting for currently running authentication to finish ...");
            await WaitForAuthenticationToFinish();
        }

        // Only the in-memory token is checked; a valid one ends the call without opening a
        // browser.
        if (!IsAccessTokenExpired())
        {
            _log.Debug("AccessToken still valid - skipping authentication ...");
            return;
        }

        // Checked again because the wait above stops early on cancellation while the flag may
        // still be set; in that case nothing runs.
        if (!IsAuthenticationRunning)
        {
            IsAuthenticationRunning = true;
            // A fresh source per run, so a cancellation from an earlier run does not abort this
            // one.
            CancellationTokenSource = new CancellationTokenSource();

            try
            {
                await InitAuthenticationAsync();
            }
            catch (Exception e)
            {
                // The flag is cleared before rethrowing so waiters in other calls are released.
                _log.Exception(e);
                ResetAuthentication();
                throw;
            }

            // StartAuthenticationAsync logs failures inside its listener block, so the result
            // shows only through TokenResponse.
            await StartAuthenticationAsync();


            ResetAuthentication();
        }
    }
    

    /// <summary>
    ///     Start the authentication process with token storage
    /// </summary>
    /// <param name="tokenStorageFile">Path to storage file where tokens get saved</param>
    /// <returns></returns>
    public virtual async Task<bool> RunAsync(string tokenStorageFile, bool forceNewLogin = false)
    {
        _log.Info($"{nameof(RunAsync)}( tokenStorageFile: '{tokenStorageFile}', forceNewLogin: '{forceNewLogin}' )");

        if (IsAuthenticationRunning)
        {
            _log.Warn("waiting for currently running authentication to finish ...");
            await WaitForAuthenticationToFinish();
        }

        // This uses tokens already in memory, e.g. from an earlier call on this instance, before
        // anything is loaded from the file.
        if (!IsAccessTokenExpired())
        {
            _log.Debug("AccessToken still valid - skipping authentication ...");
            return true;
        }

        if (!IsAuthenticationRunning)
        {
            IsAuthenticationRunning = true;
            _tokenStorageFile = tokenStorageFile;
            CancellationTokenSource = new CancellationTokenSource();
            // Replaces TokenResponse with one built from the stored refresh token and its
            // expiration only.
            var loadedTokenInfo = LoadToken(tokenStorageFile);

            // Revokes the loaded tokens and drops them, so IsRefreshTokenExpired below returns
            // true and a browser login follows.
            if (forceNewLogin)
            {
                RevokeTokens(TokenResponse.AccessToken, TokenResponse.RefreshToken);
                TokenResponse = null;
            }

            // No usable refresh token, so a full browser login runs.
            if (IsRefreshTokenExpired())
            {
                _log.Warn($"Refresh token is expired (expired on {loadedTokenInfo.RefreshTokenExpirationTime})");
                try
                {
                    await InitAuthenticationAsync();
                }
                catch (Exception e)
                {
                    _log.Exception(e);
                    ResetAuthentication();
                    throw;
                }

                await StartAuthenticationAsync();

                var tokens = TokenResponse;

                // If the login produced a refresh token, storage is updated and true is returned;
                // otherwise control falls through to the reset and the false at the end.
                if (!string.IsNullOrEmpty(tokens?.RefreshToken))
                {
                    _tokenStorage.SaveTokens(tokens.RefreshToken, tokens.RefreshTokenExpiration);
                    ResetAuthentication();
                    return true;
                }
            }
            else if (IsAccessTokenExpired())
            {
                // The refresh token is still valid, so it is exchanged for a new access token
                // without a browser; the result replaces TokenResponse even when it is null.
                var tokenResponse = RequestAccessToken(loadedTokenInfo.RefreshToken);
                SetLoadedToken(tokenResponse);

                if (!string.IsNullOrEmpty(tokenResponse?.AccessToken))
                {
                    // The refresh response's refresh token and expiration are stored, replacing
                    // the loaded ones.
                    _tokenStorage.SaveTokens(tokenResponse.RefreshToken, tokenResponse.RefreshTokenExpiration);
                    ResetAuthentication();
                    return true;
                }

                _log.Error("failed to get access token with refresh token");
                ResetAuthentication();
                IsAuthenticationRunning = false;

                // Makes at most one nested attempt with forceNewLogin true, which revokes and
                // forces a browser login. The nested return value is not passed on, so this call
                // still returns false.
                if (!CancellationTokenSource.IsCancellationRequested && !forceNewLogin)
                {
                    if (!string.IsNullOrEmpty(_tokenStorageFile))
                    {
                        await RunAsync(_tokenStorageFile, true);
                    }
                    else
                    {
                        await RunAsync();
                    }
                }

                return false;
            }

            // Reached when neither token is expired after loading, or when the browser login gave
            // no refresh token.
            ResetAuthentication();
        }

        return false;
    }

    /// <summary>
    /// Polls the shared flag once per second. It waits at least one second unless cancellation is
    /// already requested, and it stops early on cancellation even if the flag stays set.
    /// </summary>
    private async Task WaitForAuthenticationToFinish()
    {
        _log.Info(nameof(WaitForAuthenticationToFinish) + "()");

        do
        {
            if (CancellationTokenSource.IsCancellationRequested)
            {
                break;
            }

            _log.Verbose("still waiting 1 second ...", VerbosityLevel.Extended);
            await Task.Delay(1000);
        } while (IsAuthenticationRunning);

        _log.Warn("*** authentication is finished ***");
    }

    /// <summary>
    ///     Load tokens from storage file
    /// </summary>
    /// <returns>Returns the loaded token info</returns>
    public TokenInfo LoadToken(string tokenStorageFile)
    {
        _log.Info($"{nameof(LoadToken)}( tokenStorageFile: '{tokenStorageFile}' )");

        // A new TokenStorage per call, bound to this file.
        _tokenStorage = new TokenStorage(_log, tokenStorageFile);
        var loadedTokenInfo = _tokenStorage.LoadTokens();

        // Built from just the refresh token and its expiration; the access-token expiry checks
        // that follow decide whether a refresh is needed.
        SetLoadedToken(new TokenResponse(loadedTokenInfo.RefreshToken, loadedTokenInfo.RefreshTokenExpirationTime));
        LogTokens();

        return loadedTokenInfo;
    }


    public void ResetTokens()
    {
        _log.Info($"{nameof(ResetTokens)}()");
        // An empty object rather than null, so the null checks pass and the expiration values
        // decide what GetAccessTokenAsync does.
        TokenResponse = new TokenResponse();
    }

    /// <summary>
    ///     Set the authentication profile
    /// </summary>
    /// <param name="profile">profile name</param>
    protected Task InitAuthenticationAsync(string profile)
    {
        _log.Info($"{nameof(InitAuthenticationAsync)}()");
        // RunAsync does not call this overload; it calls the parameterless virtual one, which an
        // override can use to call this and set the browser profile before the login.
        BrowserHelper.Profile = profile;
        return Task.CompletedTask;
    }

    /// <summary>
    ///     Initialize the authentication process - you can set things like BrowserHelper.Profile for browser access,
    /// </summary>
    /// <returns></returns>
    public virtual async Task InitAuthenticationAsync()
    {
        _log.Info($"{nameof(InitAuthenticationAsync)}()");

        // The default does nothing but a short delay; RunAsync treats any exception from an
        // override as fatal and rethrows it after clearing the running flag.
        await Task.Delay(100);
    }

    /// <summary>
    ///     Start the authentication process
    /// </summary>
    /// <returns></returns>
    public virtual async Task StartAuthenticationAsync()
    {
        _log.Info($"{nameof(StartAuthenticationAsync)}()");

        // Marks the browser phase as running and unfinished, which arms the timeout watcher and
        // the browser-closed handler.
        _isBrowserAuthenticationRunning = true;
        _isBrowserAuthenticationFinished = false;

        // The state comes back on the redirect and is compared below; the code verifier stays
        // local until the token request.
        var state = OAuth2Helper.RandomDataBase64Url(32);
        var codeVerifier = OAuth2Helper.RandomDataBase64Url(32);
        // S256 challenge: the SHA-256 of the verifier, base64url-encoded without padding.
        var codeChallenge = OAuth2Helper.Base64UrlencodeNoPadding(OAuth2Helper.Sha256(codeVerifier));
        // Loopback redirect on a free port; an HttpListener prefix must end with the trailing
        // slash.
        var redirectUri = $"http://localhost:{OAuth2Helper.GetRandomUnusedPort()}/";

        _log.Debug($"redirect URI: {redirectUri}");

        // A cancellation made before this point skips opening the listener and the browser.
        if (CancellationTokenSource.IsCancellationRequested)
        {
            _log.Warn("canceled ...");
            return;
        }

        try
        {
            // Disposed when the block ends; aborting it from TryCancelAuthentication makes the
            // pending GetContextAsync throw into the catch below.
            using (_httpListener = new HttpListener())
            {
                _httpListener.Prefixes.Add(redirectUri);

                _log.Debug("HTTP server listening...");

                _httpListener.Start();

                var authorizationRequest = CreateAuthorizationRequest(redirectUri, state, codeChallenge);

                if (AuthenticationBrowser == AuthenticationBrowser.SystemDefault)
                {
                    BrowserHelper.StartDefaultBrowser(authorizationRequest);
                    // Only the system browser gets the timeout watcher, which runs in the
                    // background and does not delay this method.
                    if (TimeoutCancelAuthentification > 0)
                    {
                        WaitForUnfinishedAuthentication(TimeoutCancelAuthentification, RepeatOrCancelAuthentificationAfterTimeout);   
                    }
                }
                else if (AuthenticationBrowser == AuthenticationBrowser.WebView2)
                {
                    // Applied again here so property changes made after construction reach
                    // BrowserHelper.
                    BrowserHelper.EnableWebView2CertificateSelection = EnableWebView2CertificateSelection;
                    BrowserHelper.SelectedWebView2CertificateIndex = SelectedWebView2CertificateIndex;

                    await BrowserHelper.StartWebView2Browser(authorizationRequest);
                }
                else if (AuthenticationBrowser == AuthenticationBrowser.CustomBrowser)
                {
                    BrowserHelper.StartCustomBrowser(CustomBrowserName, authorizationRequest);
                }

                // Waits for the single redirect request with no timeout, so it ends only on a
                // redirect or when the listener is aborted.
                var context = await _httpListener.GetContextAsync();
                _log.Warn("[http] received redirect on http listener");

                var response = context.Response;
                byte[] buffer = Encoding.UTF8.GetBytes(ResponseString);
                response.ContentLength64 = buffer.Length;
                var responseOutput = response.OutputStream;
                
                // The page write is not awaited; its continuation closes the stream and stops the
                // listener. The delays around it give the browser time to receive the page before
                // it is closed.
                await Task.Delay(1000);
                responseOutput.WriteAsync(buffer, 0, buffer.Length).ContinueWith(_ =>
                {
                    responseOutput.Close();
                    _httpListener.Stop();
                    _log.Debug("HTTP server stopped.");
                });
                
                await Task.Delay(1000);

                // Set before closing the browser so the BrowserClosedEvent that follows does not
                // cancel a finished login.
                _isBrowserAuthenticationFinished = true;


                if (AuthenticationBrowser == AuthenticationBrowser.SystemDefault || AuthenticationBrowser == AuthenticationBrowser.CustomBrowser)
                {
                    BrowserHelper.CloseDefaultBrowser(ResponseTitle);
                }
                else if (AuthenticationBrowser == AuthenticationBrowser.WebView2)
                {
                    await BrowserHelper.CloseWebView2Browser();
                }

                // A cancellation raised meanwhile, e.g. by the timeout watcher, discards the
                // redirect.
                if (CancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                // The provider reports a refusal through the error query value. This check and
                // those below throw into the catch, so the caller sees only an unchanged
                // TokenResponse.
                if (context.Request.QueryString.Get("error") != null)
                {
                    _log.Error("OAuth authorization error: " + context.Request.QueryString.Get("error") + ".");
                    throw new Exception("OAuth authorization error: " + context.Request.QueryString.Get("error") + ".");
                }

                // The code arrives under the same key as RESPONSE_TYPE, i.e. code.
                if (context.Request.QueryString.Get(RESPONSE_TYPE) == null ||
                    context.Request.QueryString.Get("state") == null)
                {
                    _log.Error("Malformed authorization response. " + context.Request.QueryString);
                    throw new Exception("Malformed authorization response. " + context.Request.QueryString);
                }

                var authorizationCode = context.Request.QueryString.Get(RESPONSE_TYPE);
                var incomingState = context.Request.QueryString.Get("state");

                // A state different from the one sent means the redirect does not belong to this
                // request, so it is rejected before the code is exchanged.
                if (incomingState != state)
                {
                    _log.Error("Received request with invalid state (" + incomingState + ")");
                    throw new Exception("Received request with invalid state (" + incomingState + ")");
                }

                // Null on a failed exchange; the dereference that follows then throws into the
                // catch below.
                TokenResponse = await RequestAccessTokenAsync2(authorizationCode, codeVerifier, redirectUri);

                if (EnableTokenValidation)
                {
                    // An ID token that fails validation, or cannot be checked, revokes both tokens
                    // and leaves TokenResponse null; a valid one is saved when a storage file is
                    // in use.
                    if (await TryValidateTokenAsync(TokenResponse.IdentityToken))
                    {
                        LogTokens();

                        if (!string.IsNullOrEmpty(_tokenStorageFile))
                        {
                            _tokenStorage.SaveTokens(TokenResponse.RefreshToken, TokenResponse.RefreshTokenExpiration);
                        }
                    }
                    else
                    {
                        _log.Warn("ID-Token invalid!");
                        _log.Error("ID-Token invalid!");

                        RevokeTokens(TokenResponse.AccessToken, TokenResponse.RefreshToken);
                        TokenResponse = null;
                    }
                }
                else 
                {
                    LogTokens();

                    if (!string.IsNullOrEmpty(_tokenStorageFile))
                    {
                        _tokenStorage.SaveTokens(TokenResponse.RefreshToken, TokenResponse.RefreshTokenExpiration);
                    }
                }
            }
        }
        catch (Exception e)
        {
            // Every failure in the listener block ends here and is not rethrown, including the
            // abort caused by cancellation.
            _log.Exception(e);
        }

        // Reached after success or a caught failure; the cancellation returns above leave the flag
        // set until the next call resets it at its start.
        _isBrowserAuthenticationRunning = false;
    }


    /// <summary>
    ///     Closes automatically if timeout with no browser authentication is reached - repeat or cancel authentication
    /// </summary>
    /// <param name="timeoutSeconds"></param>
    /// <param name="repeatOrCancelAuthentificationAfterTimeout"></param>
    private void WaitForUnfinishedAuthentication(
        int timeoutSeconds, 
        RepeatOrCancelAuthentification repeatOrCancelAuthentificationAfterTimeout)
    {
        // Runs fire-and-forget, stops as soon as the browser phase ends and counts one tick per
        // second. The loop continues while ticks do not exceed the timeout, so with timeoutSeconds
        // 3 it waits four delays (ticks 1 to 4) before deciding.
        Task.Run(async () =>
        {
            var elapsedTicks = 0;
            do
            {
                if (!_isBrowserAuthenticationRunning)
                {
                    return;
                }
                
                if (CancellationTokenSource.IsCancellationRequested)
                {
                    TryCancelAuthentication();
                    return;
                }

                _log.Verbose($"waiting for authorization ({elapsedTicks}/{timeoutSeconds}) ...", VerbosityLevel.Full);
                await Task.Delay(1000);
                elapsedTicks++;
            } while (elapsedTicks <= timeoutSeconds);

            // Only a browser phase still pending after the wait is treated as a timeout.
            if (_isBrowserAuthenticationRunning && !_isBrowserAuthenticationFinished)
            {
                // The delegate is called on this background thread; true means repeat and false
                // means cancel.
                if (repeatOrCancelAuthentificationAfterTimeout.Invoke())
                {
                    _log.Warn("User wants to repeat the authentification -> cancel + run again");
                    // Cancelling first aborts the listener of the stuck attempt; the loop below
                    // then waits on the running flag until that attempt resets it.
                    TryCancelAuthentication();

                    while (IsAuthenticationRunning)
                    {
                        await Task.Delay(100);
                    }
                    
                    // The new run creates a fresh CancellationTokenSource, so the cancellation
                    // just issued does not stop it; its result and exceptions stay inside this
                    // background task.
                    if (!string.IsNullOrEmpty(_tokenStorageFile))
                    {
                        await RunAsync(_tokenStorageFile, false);
                    }
                    else
                    {
                        await RunAsync();
                    }
                }
                else
                {
                    _log.Warn("User wants to cancel the authentification");
                    TryCancelAuthentication();
                } 
            }
        });
    }

    private void TryCancelAuthentication()
    {
        _log.Warn($"{nameof(TryCancelAuthentication)}()");

        try
        {
            // Cancelling first lets the checks after GetContextAsync see it; the abort then ends
            // the wait. Errors from either call are only logged.
            CancellationTokenSource.Cancel();
            _httpListener?.Abort();
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    ///     Create the authorization request URL
    /// </summary>
    /// <param name="redirectUri"></param>
    /// <param name="state"></param>
    /// <param name="codeChallenge"></param>
    /// <returns></returns>
    protected virtual string CreateAuthorizationRequest(string redirectUri, string state, string codeChallenge)
    {
        _log.Info($"{nameof(CreateAuthorizationRequest)}( redirectUri: '{redirectUri}', state: '{state}' )");

        var builder = new StringBuilder();
        // Only redirect_uri is percent-escaped, and spaces elsewhere become %20. With Scope
        // "openid profile" and port 50123 the URL contains
        // scope=openid%20profile&redirect_uri=http%3A%2F%2Flocalhost%3A50123%2F.
        builder.Append($"{AuthorizationRequestUri}?");
        builder.Append($"response_type={ResponseType}");
        builder.Append($"&scope={Scope}");
        builder.Append($"&redirect_uri={Uri.EscapeDataString(redirectUri)}");
        builder.Append($"&client_id={ClientId}");
        builder.Append($"&state={state}");
        builder.Append($"&code_challenge={codeChallenge}");
        builder.Append($"&code_challenge_method={CodeChallengeMethod}");

        string authorizationRequest = builder.ToString();

        authorizationRequest = authorizationRequest.Replace(" ", "%20");
        _log.Debug("authorizationRequest: '" + authorizationRequest + "'");

        return authorizationRequest;
    }

    /// <summary>
    ///     Validate the security token using data from the .well-known/openid-configuration
    /// </summary>
    /// <param name="securityToken"></param>
    /// <returns></returns>
    protected virtual bool ValidateToken(string securityToken)
    {
        _log.Info($"{nameof(ValidateToken)}()");

        // Runs the async check on the thread pool and blocks on Result, so exceptions come out
        // wrapped in an AggregateException.
        return Task.Run(() => ValidateTokenAsync(securityToken)).Result;
    }

    /// <summary>
    ///     tries to validate (!! also in a try/catch) and returns true if valid, false if invalid
    /// </summary>
    /// <param name="securityToken"></param>
    /// <returns></returns>
    protected virtual bool TryValidateToken(string securityToken)
    {
        // Any exception counts as invalid after it is logged.
        try
        {
            return ValidateToken(securityToken);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return false;
    }

    /// <summary>
    ///     Validate the security token using data from the .well-known/openid-configuration asynchronously
    /// </summary>
    /// <param name="securityToken"></param>
    /// <returns></returns>
    protected virtual async Task<bool> ValidateTokenAsync(string securityToken)
    {
        _log.Info($"{nameof(ValidateTokenAsync)}()");

        var httpClient = new HttpClient();

        // The request policy enforces the discovery endpoint rules, and
        // AdditionalEndpointBaseAddresses widens the accepted addresses.
        var disco = await httpClient.GetDiscoveryDocumentAsync(new DiscoveryDocumentRequest
        {
            Address = DiscoveryDocumentEndpoint,
            Policy =
            {
                AdditionalEndpointBaseAddresses = AdditionalEndpointBaseAddresses
            }
        });

        // Discovery and key-set problems return false instead of throwing.
        if (disco.IsError)
        {
            _log.Error($"{nameof(ValidateTokenAsync)} - Discovery document error: " + disco.Error);
            return false;
        }

        if (disco.KeySet == null)
        {
            _log.Error($"{nameof(ValidateTokenAsync)} - KeySet is null (discovery document returned no keys)");
            return false;
        }

        // we have to build the list of critical security keys for the JWT-handler
        var keys = new List<SecurityKey>();
        // Each JWK becomes an RSA key from its base64url exponent and modulus; the kid is kept so
        // the handler can match the key id in the token header.
        foreach (var key in disco.KeySet.Keys)
        {
            var exponent = Base64Url.Decode(key.E);
            var modulus = Base64Url.Decode(key.N);

            var rsaParameters = new RSAParameters
            {
                Exponent = exponent,
                Modulus = modulus
            };

            var securityKey = new RsaSecurityKey(rsaParameters)
            {
                KeyId = key.Kid
            };
            keys.Add(securityKey);
        }

        // The issuer comes from the discovery document and the audience from the ValidAudience
        // property; other checks keep the library defaults.
        var validationParameters = new TokenValidationParameters
        {
            ValidIssuer = disco.Issuer,
            ValidAudience = ValidAudience,
            IssuerSigningKeys = keys,
            NameClaimType = "name",
            RoleClaimType = "role",
            RequireSignedTokens = true
        };
        
        var handler = new JwtSecurityTokenHandler();
        // Clearing the map keeps short JWT claim names such as name and role, matching
        // NameClaimType and RoleClaimType above.
        handler.InboundClaimTypeMap.Clear();

        _log.Debug(
            $"{nameof(ValidateTokenAsync)} - Issuer: '{disco.Issuer}', ValidAudience: '{ValidAudience}', Keys: {keys.Count}");
        // The handler reports validation failures through the result's Exception and IsValid
        // instead of throwing.
        var tokenValidationResult = await handler.ValidateTokenAsync(securityToken, validationParameters);

        if (tokenValidationResult != null)
        {
            if (tokenValidationResult.Exception != null)
            {
                _log.Error($"{nameof(ValidateTokenAsync)} - token validation failed: {tokenValidationResult.Exception.GetType().Name}: {tokenValidationResult.Exception.Message}");
                _log.Exception(tokenValidationResult.Exception);
            }

            _log.Result(tokenValidationResult.IsValid, "is token valid");

            return tokenValidationResult.IsValid;
        }

        _log.Error($"{nameof(ValidateTokenAsync)} - tokenValidationResult is null");
        return false;
    }

    /// <summary>
    ///     tries to validate (!! also in a try/catch) and returns true if valid, false if invalid
    /// </summary>
    /// <param name="securityToken"></param>
    /// <returns></returns>
    protected virtual async Task<bool> TryValidateTokenAsync(string securityToken)
    {
        // Exceptions, e.g. a network error while fetching discovery, become false after logging.
        try
        {
            return await ValidateTokenAsync(securityToken);
        }
        catch (Exception e)
        {
            _log.Error($"{nameof(TryValidateTokenAsync)} failed: {e.GetType().Name}: {e.Message}");
            _log.Exception(e);
        }

        return false;
    }

    /// <summary>
    ///     Request the access token using the authorization code
    /// </summary>
    /// <param name="code"></param>
    /// <param name="codeVerifier"></param>
    /// <param name="redirectUri"></param>
    protected virtual async Task RequestAccessTokenAsync(string code, string codeVerifier, string redirectUri)
    {
        _log.Info($"{nameof(RequestAccessTokenAsync)}( redirectUri: '{redirectUri}' )");

        // Form body with only redirect_uri escaped; the scope field is sent empty, and the client
        // secret goes in the body.
        var body =
            $"code={code}&" +
            $"redirect_uri={Uri.EscapeDataString(redirectUri)}&" +
            $"client_id={ClientId}&" +
            $"code_verifier={codeVerifier}&" +
            $"client_secret={ClientSecret}&" +
            $"scope=&" +
            "grant_type=authorization_code";

        // Posts to TokenRequestUri directly, not to ApiBaseUrl with ApiTokenEndpoint.
        var tokenRequest = (HttpWebRequest)WebRequest.Create(TokenRequestUri);
        tokenRequest.Method = "POST";
        tokenRequest.ContentType = "application/x-www-form-urlencoded";
        tokenRequest.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
        var content = Encoding.ASCII.GetBytes(body);
        tokenRequest.ContentLength = content.Length;
        var stream = tokenRequest.GetRequestStream();
        await stream.WriteAsync(content, 0, content.Length);
        stream.Close();

        // The body is written before this try, so connect and write errors reach the caller.
        // Inside, only WebException is handled, and for HTTP error statuses the error body is
        // logged.
        try
        {
            using (var responseStream = (await tokenRequest.GetResponseAsync()).GetResponseStream())
            {
                using (var reader = new StreamReader(responseStream))
                {
                    var result = await reader.ReadToEndAsync();

                    _log.Debug("token response received");

                    var tokenEndpointDecoded = JsonConvert.DeserializeObject<Dictionary<string, string>>(result);
                    var accessToken = tokenEndpointDecoded["access_token"];

                    return;
                }
            }
        }
        catch (WebException e)
        {
            _log.Error(e.Message ?? "");

            if (e.Status == WebExceptionStatus.ProtocolError)
            {
                if (e.Response is HttpWebResponse httpResponse)
                {
                    _log.Error("HTTP: " + httpResponse.StatusCode);

                    using (var reader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        var result = await reader.ReadToEndAsync();
                        _log.Error(result);
                    }
                }
            }
        }
    }

    /// <summary>
    ///     Request the access token using the authorization code and the HTTP client of RestSharp
    /// </summary>
    /// <param name="code"></param>
    /// <param name="codeVerifier"></param>
    /// <param name="redirectUrl"></param>
    /// <returns></returns>
    protected virtual async Task<TokenResponse> RequestAccessTokenAsync2(string code, string codeVerifier, string redirectUrl)
    {
        _log.Info($"{nameof(RequestAccessTokenAsync2)}( redirectUrl: '{redirectUrl}' )");

        // Client credentials go both to the client RestSharpHelper builds and into the form
        // parameters below.
        var restClient = RestSharpHelper.CreateRestClientWithBasicAuth(ApiBaseUrl, ClientId, ClientSecret);

        var request = new RestRequest(ApiTokenEndpoint, Method.Post);
        request.AddHeader("cache-control", "no-cache");
        request.AddHeader("content", "application/x-www-form-urlencoded");
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddParameter("client_id", ClientId);
        request.AddParameter("client_secret", ClientSecret);
        request.AddParameter("grant_type", "authorization_code");
        // The authorization code is posted under the key code.
        request.AddParameter(RESPONSE_TYPE, code);
        request.AddParameter("code_verifier", codeVerifier);
        request.AddParameter("redirect_uri", redirectUrl);

        try
        {
            // Passing the run's token lets a cancellation also abort the exchange.
            var response = await restClient.ExecuteAsync<TokenResponse>(request, CancellationTokenSource.Token);

            // Content is mapped with Newtonsoft instead of RestSharp's typed Data, and the HTTP
            // status is not checked, so a JSON error body is still mapped. A null body throws into
            // the general catch and gives null.
            return JsonConvert.DeserializeObject<TokenResponse>(response.Content);
        }
        catch (WebException e)
        {
            _log.Error(e.Message ?? "");

            try
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    if (e.Response is HttpWebResponse httpResponse)
                    {
                        _log.Error("HTTP StatusCode: " + httpResponse.StatusCode);

                        using (var reader = new StreamReader(httpResponse.GetResponseStream()!))
                        {
                            var result = await reader.ReadToEndAsync();
                            _log.Error(result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }

            // Callers treat null as a failed exchange.
            return null;
        }
        catch (Exception e)
        {
            _log.Error("Exception: " + e.Message);
            _log.Exception(e);
            return null;
        }
    }

    /// <summary>
    /// Synchronous refresh-token grant used by RunAsync(file). Failures are only logged and Data
    /// may come back null or without tokens, so callers test AccessToken.
    /// </summary>
    public virtual TokenResponse RequestAccessToken(string refreshToken)
    {
        _log.Warn($"{nameof(RequestAccessToken)}()");

        var restClient = RestSharpHelper.CreateRestClientWithBasicAuth(ApiBaseUrl, ClientId, ClientSecret);

        var request = new RestRequest(ApiTokenEndpoint, Method.Post);
        request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
        request.AddParameter("grant_type", "refresh_token");
        request.AddParameter("refresh_token", refreshToken);

        var response = restClient.Execute<TokenResponse>(request);

        _log.Result(response.IsSuccessful, "response result");

        if (response.IsSuccessful == false)
        {
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                _log.Error("ErrorMessage: " + response.ErrorMessage);
            }

            _log.Warn("Content: " + response.Content);
            _log.Warn($"Status: {response.StatusCode} - {response.StatusDescription}");
        }

        return response.Data;
    }

    /// <summary>
    /// Async twin of RequestAccessToken, used by GetAccessTokenAsync.
    /// </summary>
    public virtual async Task<TokenResponse> RequestAccessTokenAsync(string refreshToken)
    {
        _log.Warn($"{nameof(RequestAccessTokenAsync)}()");

        var restClient = RestSharpHelper.CreateRestClientWithBasicAuth(ApiBaseUrl, ClientId, ClientSecret);

        var request = new RestRequest(ApiTokenEndpoint, Method.Post);
        request.AddHeader("Content-Type", "application/x-www-form-urlencoded");
        request.AddParameter("grant_type", "refresh_token");
        request.AddParameter("refresh_token", refreshToken);

        var response = await restClient.ExecuteAsync<TokenResponse>(request);

        _log.Result(response.IsSuccessful, "response result");

        if (response.IsSuccessful == false)
        {
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                _log.Error("ErrorMessage: " + response.ErrorMessage);
            }

            _log.Warn("Content: " + response.Content);
            _log.Warn($"Status: {response.StatusCode} - {response.StatusDescription}");
        }

        return response.Data;
    }


    /// <summary>
    ///     Gets the current access token asynchronously and refreshes it if needed (refresh expired = new authentication)
    /// </summary>
    /// <returns></returns>
    public async Task<string> GetAccessTokenAsync()
    {
        _log.Verbose($"{nameof(GetAccessTokenAsync)}()", VerbosityLevel.Full);

        if (TokenResponse == null)
        {
            _log.Warn("no access token available or client is not authenticated - perform a login first.");
            return null;
        }

        // Expirations are compared with local DateTime.Now; a still-valid token goes straight to
        // the return at the end.
        if (TokenResponse.AccessTokenExpiration < DateTime.Now)
        {
            _log.Warn("Access token is expired");

            // When both tokens are expired, a new login runs and its tokens are saved, yet null is
            // still returned, so the caller must call again to read the new token.
            if (TokenResponse.RefreshTokenExpiration < DateTime.Now)
            {
                _log.Warn("Refresh token is expired");

                if (!CancellationTokenSource.IsCancellationRequested)
                {
                    if (!string.IsNullOrEmpty(_tokenStorageFile))
                    {
                        await RunAsync(_tokenStorageFile, false);
                    }
                    else
                    {
                        await RunAsync();
                    }
                }

                if (!string.IsNullOrEmpty(_tokenStorageFile) && TokenResponse != null)
                {
                    // If the login failed, TokenResponse may be null or empty here; a null one is
                    // skipped and an empty one is still saved.
                    _tokenStorage.SaveTokens(TokenResponse.RefreshToken, TokenResponse.RefreshTokenExpiration);
                }

                return null;
            }

            // Any non-null refresh token, even an empty one, is tried.
            if (TokenResponse.RefreshToken != null)
            {
                _log.Debug("Requesting new access token from api ...");
                // Replaces TokenResponse with the refresh result, which may be null; on success
                // the new access token is returned at the end.
                TokenResponse = await RequestAccessTokenAsync(TokenResponse.RefreshToken);

                if (string.IsNullOrEmpty(TokenResponse?.AccessToken))
                {
                    _log.Error("failed to get access token");

                    if (!CancellationTokenSource.IsCancellationRequested)
                    {
                        if (!string.IsNullOrEmpty(_tokenStorageFile))
                        {
                            // forceNewLogin true revokes the stored tokens and forces the browser
                            // login.
                            await RunAsync(_tokenStorageFile, true);
                        }
                        else
                        {
                            await RunAsync();
                        }
                    }

                    return null;
                }
            }
            else
            {
                _log.Warn("No RefreshToken");
                return null;
            }
        }

        return TokenResponse.AccessToken;
    }


    /// <summary>
    ///     check if the (loaded) access token is expired
    /// </summary>
    /// <returns></returns>
    public bool IsAccessTokenExpired()
    {
        // Null counts as expired. With an expiration of 10:00 and a current time of 10:01 the
        // result is true; an expiration equal to now is not yet expired.
        if (TokenResponse == null)
        {
            _log.Warn("No access token available or client is not authenticated - perform a login first.");
            return true;
        }

        if (TokenResponse.AccessTokenExpiration < DateTime.Now)
        {
            _log.Warn("Access token is expired");
            return true;
        }

        return false;
    }


    /// <summary>
    ///     check if the (loaded) refresh token is expired
    /// </summary>
    /// <returns></returns>
    public bool IsRefreshTokenExpired()
    {
        // A missing refresh token counts as expired, which RunAsync(file) uses to choose the
        // browser login.
        if (TokenResponse == null || TokenResponse.RefreshToken == null)
        {
            _log.Warn("no access token available or client is not authenticated - perform a login first.");
            return true;
        }

        if (TokenResponse.RefreshTokenExpiration < DateTime.Now)
        {
            _log.Warn("Refresh token is expired");
            return true;
        }

        return false;
    }

    public void SetLoadedToken(TokenResponse tokenResponse)
    {
        // Replaces the whole object, null included.
        TokenResponse = tokenResponse;
    }


    public virtual bool RevokeTokens(string accessToken, string refreshToken)
    {
        _log.Info($"{nameof(RevokeTokens)}( accessToken, refreshToken )");
        // If a revocation succeeds, the matching field is cleared, so TokenResponse must not be
        // null then.
        var revokedAccessToken = RevokeToken(accessToken);

        if (revokedAccessToken)
        {
            TokenResponse.AccessToken = string.Empty;
        }

        var revokedRefreshToken = RevokeToken(refreshToken);

        if (revokedRefreshToken)
        {
            TokenResponse.RefreshToken = string.Empty;
        }
        
        // Whatever the outcomes, TokenResponse ends as a new empty object; the result is true only
        // if both revocations succeeded.
        TokenResponse = new TokenResponse();

        return revokedAccessToken && revokedRefreshToken;
    }

    /// <summary>
    ///     Revokes the token
    /// </summary>
    /// <param name="token"></param>
    /// <param name="tokenTypeHint"></param>
    /// <returns></returns>
    public virtual bool RevokeToken(string token, string tokenTypeHint = null)
    {
        _log.Info($"{nameof(RevokeToken)}( token )");

        var restClient = RestSharpHelper.CreateRestClientWithBasicAuth(ApiBaseUrl, ClientId, ClientSecret);

        var request = new RestRequest(RevocationRequestUri, Method.Post);

        request.AddHeader("Content-Type", "application/x-www-form-urlencoded");

        request.AddParameter("token", token);

        // && binds before ||, so this reads (non-empty and access_token) or refresh_token. The
        // hint is sent only for those two values; id_token or null sends none.
        if (!string.IsNullOrEmpty(tokenTypeHint) && tokenTypeHint == "access_token" ||
            tokenTypeHint == "refresh_token")
        {
            request.AddParameter("token_type_hint", tokenTypeHint);
        }

        var response = restClient.Execute(request);

        _log.Result(response.IsSuccessful, "response result");

        // Success reflects only the HTTP outcome; the body is not read.
        return response.IsSuccessful;
    }

    /// <summary>
    ///     Gets the userinfo
    /// </summary>
    /// <param name="accessToken"></param>
    /// <returns></returns>
    public virtual async Task GetUserInfoAsync(string accessToken)
    {
        _log.Info("GetUserinfoAsync()");

        var request = (HttpWebRequest)WebRequest.Create(ApiBaseUrl + ApiUserInfoEndpoint);
        request.Method = "GET";
        // The bearer token is added as a raw header line.
        request.Headers.Add("Authorization: Bearer " + accessToken);
        request.ContentType = "application/x-www-form-urlencoded";
        request.Accept = "Accept=text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";

        // HttpWebRequest raises WebException for error statuses, which is logged here; the body is
        // only logged and nothing is returned.
        try
        {
            var response = await request.GetResponseAsync();

            if (response == null)
            {
                _log.Error("failed to get UserInfo");
                return;
            }

            var userinfoResponseStream = response.GetResponseStream();
            using (var userinfoResponseReader = new StreamReader(userinfoResponseStream))
            {
                var result = await userinfoResponseReader.ReadToEndAsync();
                _log.Debug(result);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Sends the same GET as GetUserInfoAsync3, with the reply typed as DatevApiUserInfo; the task
    /// carries no result.
    /// </summary>
    public virtual async Task GetUserInfoAsync2(string accessToken)
    {
        _log.Info("GetUserinfoAsync2()");
        var restClient = RestSharpHelper.CreateRestClient(ApiBaseUrl);

        var request = new RestRequest(ApiUserInfoEndpoint, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Authorization", "Bearer " + accessToken);
        request.AddHeader("Cache-Control", "no-cache");

        var response = await restClient.ExecuteAsync<DatevApiUserInfo>(request);
    }

    /// <summary>
    ///     Gets the userinfo
    /// </summary>
    /// <param name="accessToken"></param>
    /// <returns></returns>
    public virtual async Task<TUserInfo> GetUserInfoAsync3(string accessToken)
    {
        _log.Info("GetUserinfoAsync2()");
        var restClient = RestSharpHelper.CreateRestClient(ApiBaseUrl);

        var request = new RestRequest(ApiUserInfoEndpoint, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Authorization", "Bearer " + accessToken);
        request.AddHeader("Cache-Control", "no-cache");

        // Data is null when the call or the mapping fails; status details are only logged.
        var response = await restClient.ExecuteAsync<TUserInfo>(request);

        _log.Result(response.IsSuccessful, "response result");

        if (response.IsSuccessful == false)
        {
            _log.Warn($"StatusCode: {response.StatusCode}");
            _log.Warn("StatusDescription: " + response.StatusDescription);
        }

        return response.Data;
    }

    #region helper

    private void LogTokens()
    {
        // Dereferences TokenResponse, so one must be set before this is called.
        _log.Verbose($"{nameof(LogTokens)}()", VerbosityLevel.Normal);
        _log.Verbose($"AccessToken exp: '{TokenResponse.AccessTokenExpiration}'", VerbosityLevel.Extended);
        _log.Verbose($"RefreshToken exp: '{TokenResponse.RefreshTokenExpiration}'", VerbosityLevel.Extended);
        _log.Verbose($"RefreshToken exp: '{TokenResponse.RefreshTokenExpiresIn}'", VerbosityLevel.Extended);
    }

    /// <summary>
    ///     Resets the authentication process
    /// </summary>
    private void ResetAuthentication()
    {
        // Clearing the flag releases callers polling in WaitForAuthenticationToFinish and the wait
        // in the timeout retry.
        IsAuthenticationRunning = false;
    }

    #endregion

    #region Eventhandling

    private void BrowserHelperOnBrowserClosedEvent(object sender, EventArgs e)
    {
        _log.Warn($"{nameof(BrowserHelperOnBrowserClosedEvent)}()");

        // Only a close during a pending browser phase cancels. The close that
        // StartAuthenticationAsync issues after the redirect is ignored, because it sets the
        // finished flag first.
        if (_isBrowserAuthenticationRunning && !_isBrowserAuthenticationFinished)
        {
            _log.Warn("User closed browser while authentication is not finished ...");
            TryCancelAuthentication();
        }
    }

    #endregion
}
