/*
 * Has the same members as IEvdanorElevatorInstaller but is a separate type, so a class satisfies
 * both only if it declares both. It offers the run methods, a download step, a version comparison,
 * a settable ProgressMessage, and download, status and property-change notifications.
 */
using Evdanor.Helper.Installer.Models;
using System.ComponentModel;

namespace Evdanor.Helper.Installer.Interfaces;

public interface IEvdanorUpdaterInstaller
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
