/*
 * Settings container whose handlers open links in the system shell: hyperlinks use the URI from
 * markup, while the download element uses a fixed address. Mouse-wheel input on its scroll viewer
 * is turned into horizontal scrolling.
 */
using Evdanor.RegisterCreator.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Diagnostics;

namespace Evdanor.IndexCreator.Views.UserControls
{
    public partial class SettingsUserControl : System.Windows.Controls.UserControl
    {
        private const string WEBVIEW2_DOWNLOAD_LINK = @"https://go.microsoft.com/fwlink/p/?LinkId=2124703";
        public SettingsUserControl()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            StartDownloadWebView2(e.Uri.AbsoluteUri);
            e.Handled = true;
        }

        private void WebView2Download_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            StartDownloadWebView2(WEBVIEW2_DOWNLOAD_LINK);
            e.Handled = true;
        }

        private void ScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            // e.Delta / 5 uses integer division; a wheel delta of 120 moves the offset 24 units
            // left, and -120 moves it 24 units right.
            double scrollTarget = scv.HorizontalOffset - (e.Delta / 5);
            scv.ScrollToHorizontalOffset(scrollTarget);
            // Marking the event handled stops the default vertical wheel scrolling from running as
            // well.
            e.Handled = true;
        }

        private void StartDownloadWebView2(string uri)
        {
            // UseShellExecute is needed so the URI opens with the default browser and is not run
            // as an executable.
            Process.Start(new ProcessStartInfo(uri) { UseShellExecute = true });
        }
    }
}
