/*
 * Lets callers read the fixed required runtime version and pass it, or another version, to
 * IsWebView2RuntimeInstalled. It also has the usual options, run methods, and download and status
 * events.
 */
using Evdanor.Helper.Installer.Models;

namespace Evdanor.Helper.Installer.Interfaces;

public interface IWebView2RuntimeInstaller
{
    Version WebView2RequiredVersion { get; }
    InstallerOptions InstallerOptions { get; set; }

    event EventHandler<System.Net.DownloadProgressChangedEventArgs> DownloadProgressChanged;
    event EventHandler DownloadFileCompleted;
    event EventHandler<string> ActionChangedMessage;

    void SetOptions(InstallerOptions installerOptions);

    /// <summary>
    /// start synchron because FileDownloader has no async download
    /// </summary>
    void Run();
       
    Task RunAsync();
    bool IsWebView2RuntimeInstalled(Version requiredVersion);
}
