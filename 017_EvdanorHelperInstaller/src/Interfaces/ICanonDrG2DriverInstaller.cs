/*
 * Contract for an installer with settable options, a synchronous and an asynchronous run, and
 * events for download progress, download completion and status text.
 */
using Evdanor.Helper.Installer.Models;

namespace Evdanor.Helper.Installer.Interfaces;

public interface ICanonDrG2DriverInstaller
{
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
}
