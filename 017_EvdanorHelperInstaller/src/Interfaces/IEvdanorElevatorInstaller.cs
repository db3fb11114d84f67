/*
 * Contract for an installer that exposes its download step and a version comparison alongside the
 * run methods. ProgressMessage is settable, and PropertyChanged is declared next to the download
 * and status events. CopySetupFromApplicationToDownloadFolder takes an application directory and
 * an executable name.
 */
using Evdanor.Helper.Installer.Models;
using System.ComponentModel;
using System.Net;

namespace Evdanor.Helper.Installer.Interfaces;

public interface IEvdanorElevatorInstaller
{
    InstallerOptions InstallerOptions { get; set; }
    string ProgressMessage { get; set; }

    event EventHandler<System.Net.DownloadProgressChangedEventArgs> DownloadProgressChanged;
    event EventHandler DownloadFileCompleted;
    event EventHandler<string> ActionChangedMessage;
    void SetOptions(InstallerOptions installerOptions);
    void Run();
    Task RunAsync();
    bool IsDownloadVersionNewer(Version downloadVersion);
    void CopySetupFromApplicationToDownloadFolder(string applicationDirectory, string exeFileName);
    Task DownloadAsync(string downloadUrl, string installerLocalPath);
    event PropertyChangedEventHandler PropertyChanged;
}
