/*
 * Declares the browser control used for interactive login: detecting the default browser, opening
 * a URL in it, in a named browser or in an embedded WebView2 control, checking for running
 * instances, closing them, and an event raised when the browser closes.
 */
using Evdanor.Models.Enums.Api;

namespace Evdanor.ApiAuthentication.Interfaces;

public interface IBrowserHelper
{
    event EventHandler BrowserClosedEvent;

    string Profile { get; set; }

    string WebView2UserDataFolderPath { get; set; }

    bool EnableWebView2CertificateSelection { get; set; }

    int SelectedWebView2CertificateIndex { get; set; }

    #region Methods

    /// <summary>
    /// Both the process name and the matching enum value come back through out parameters.
    /// </summary>
    void GetDefaultBrowser(out string browserProcessName, out BrowserName browserName);

    void StartCustomBrowser(BrowserName browserName, string url);

    void StartDefaultBrowser(string url);

    void CloseDefaultBrowser(string windowTitle);

    bool IsBrowserInstanceRunning();

    bool IsBrowserInstanceRunning(BrowserName browserName);

    Task StartWebView2Browser(string url);

    Task CloseWebView2Browser();

    #endregion
}
