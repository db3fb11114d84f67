/*
 * Code-behind for a window that hosts a WebView2 browser, logs its navigation events and records
 * whether the close button ended it. When enabled at construction, it hooks the browser's
 * client-certificate request on the first navigation. It answers that request by a configured
 * index, falling back to the only or the last offered certificate. Dispose stops and disposes the
 * browser and ignores any errors.
 */
using Microsoft.Web.WebView2.Core;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Evdanor.ApiAuthentication.Views.Controls;

/// <summary>
/// Interaction logic for WebView2BrowserControl.xaml
/// </summary>
public partial class WebView2BrowserControl
{
    #region Fields

    private readonly ILogger _log;

    /// <summary>
    /// True while the certificate handler is attached.
    /// </summary>
    private bool _isCustomClientCertificateSelection;
    private bool _isClientCertificateSelectionEnabled;

    /// <summary>
    /// Index into the offered certificates; -1 or an out-of-range value uses the fallback choice.
    /// </summary>
    private readonly int _selectedCertificateIndex;

    #endregion

    #region Properties

    public bool Canceled { get; private set; }

    #endregion

    public WebView2BrowserControl(ILogger logger, bool enableCustomClientCertificateSelection = false, int selectedCertificateIndex = -1)
    {
        _log = logger
                    ?? throw new Exception("ILogger not initialized!");

        // Subscribed before InitializeComponent, which raises Initialized while it loads the XAML.
        Initialized += OnInitialized;
        InitializeComponent();

        _isClientCertificateSelectionEnabled = enableCustomClientCertificateSelection;
        _selectedCertificateIndex = selectedCertificateIndex;
    }

    private void OnInitialized(object? sender, EventArgs e)
    {
        _log.Verbose("OnInitialized()", VerbosityLevel.Normal);
    }

    private void OnDragMoveWindow(object sender, MouseButtonEventArgs e)
    {
        try
        {
            // DragMove throws unless the left mouse button is down, and ignoring that makes a
            // stray click harmless.
            DragMove();
        }
        catch (Exception)
        {
            // ignored
        }
    }

    private void OnCloseButtonClick(object sender, RoutedEventArgs e)
    {
        _log.Verbose("OnCloseButtonClick()", VerbosityLevel.Normal);

        // Only this button sets Canceled, so any other way of closing leaves it false.
        Canceled = true;
        Close();
    }

    private void WebView2Control_OnNavigationStarting(object? sender, CoreWebView2NavigationStartingEventArgs e)
    {
        _log.Verbose("WebView2Control_OnNavigationStarting()", VerbosityLevel.Normal);

        // The flag check stops later navigations from toggling the handler back off; CoreWebView2
        // exists once navigation has started.
        if (_isClientCertificateSelectionEnabled && !_isCustomClientCertificateSelection)
            EnableCustomClientCertificateSelection(WebView2Control);

        _log.Verbose($"Uri: '{e.Uri}'", VerbosityLevel.Detailed);
        _log.Verbose($"IsRedirected: {e.IsRedirected}", VerbosityLevel.Detailed);
    }

    private void WebView2Control_OnNavigationCompleted(object? sender, CoreWebView2NavigationCompletedEventArgs e)
    {
        _log.Verbose("WebView2Control_OnNavigationCompleted()", VerbosityLevel.Normal);

        _log.Verbose($"IsSuccess: {e.IsSuccess}", VerbosityLevel.Detailed);
    }

    private void WebView_ClientCertificateRequested(object? sender, CoreWebView2ClientCertificateRequestedEventArgs e)
    {
        _log.Warn("WebView_ClientCertificateRequested()");

        // With three certificates, index 1 picks the second and index -1 picks the third. A single
        // offered certificate is chosen whatever the index, and with none offered
        // SelectedCertificate is null.
        if (e.MutuallyTrustedCertificates.Count > _selectedCertificateIndex && _selectedCertificateIndex >= 0)
            e.SelectedCertificate = e.MutuallyTrustedCertificates[_selectedCertificateIndex];
        else if (e.MutuallyTrustedCertificates.Count == 1)
            e.SelectedCertificate = e.MutuallyTrustedCertificates.FirstOrDefault();
        else
            e.SelectedCertificate = e.MutuallyTrustedCertificates.LastOrDefault();

        // Marks the request handled so WebView2 uses this choice instead of prompting the user.
        e.Handled = true;
    }

    private void WebView2Control_OnSourceChanged(object? sender, CoreWebView2SourceChangedEventArgs e)
    {
        _log.Verbose("WebView2Control_OnSourceChanged()", VerbosityLevel.Normal);

        _log.Verbose($"IsNewDocument: {e.IsNewDocument}", VerbosityLevel.Detailed);
    }

    private void WebView2Control_OnSourceUpdated(object? sender, DataTransferEventArgs e)
    {
        _log.Verbose("WebView2Control_OnSourceUpdated()", VerbosityLevel.Normal);

        _log.Verbose($"Source: {e.Source}", VerbosityLevel.Detailed);
        _log.Verbose($"OriginalSource: {e.OriginalSource}", VerbosityLevel.Detailed);
    }

    private void WebView2Control_OnContentLoading(object? sender, CoreWebView2ContentLoadingEventArgs e)
    {
        _log.Verbose("WebView2Control_OnContentLoading()", VerbosityLevel.Normal);

        _log.Verbose($"IsErrorPage: {e.IsErrorPage}", VerbosityLevel.Detailed);
    }

    public void Dispose()
    {
        _log.Warn("Dispose()");

        try
        {
            // Any failure during teardown is ignored.
            WebView2Control.Stop();
            WebView2Control.Dispose();
        }
        catch (Exception)
        {
            // ignored
        }
    }

    #region private

    private void EnableCustomClientCertificateSelection(Microsoft.Web.WebView2.Wpf.WebView2 webView)
    {
        try
        {
            // Each call flips the attachment, so a second call would unsubscribe the handler.
            if (_isCustomClientCertificateSelection == false)
                webView.CoreWebView2.ClientCertificateRequested += WebView_ClientCertificateRequested;
            else
                webView.CoreWebView2.ClientCertificateRequested -= WebView_ClientCertificateRequested;

            _isCustomClientCertificateSelection = !_isCustomClientCertificateSelection;
        }
        catch (NotImplementedException ie)
        {
            // The flag stays unchanged after this failure, so the next navigation tries again.
            MessageBox.Show(this, $"Custom client certificate selection Failed: {ie.Message}",
                "Custom client certificate selection");
        }
    }

    #endregion
}
