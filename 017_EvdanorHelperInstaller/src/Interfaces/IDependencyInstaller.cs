/*
 * Common contract for the dependency installers. Options are assigned through the property or
 * SetOptions, and work starts through Run or RunAsync. Callers follow progress through the
 * download, status-text and extraction events. UninstallAsync reports success as a bool.
 */
using System.Management.Automation;
using Evdanor.Helper.Installer.Models;
using Evdanor.Models.EventArgs;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Interfaces;

/// <summary>
/// docu: C# Docu https://learn.microsoft.com/en-us/dotnet/csharp/language-reference/keywords/interface
/// </summary>
public interface IDependencyInstaller
{
    InstallerOptions InstallerOptions { get; set; }
    event EventHandler<System.Net.DownloadProgressChangedEventArgs> DownloadProgressChanged;
    event EventHandler DownloadFileCompleted;
    event EventHandler<string> ActionChangedMessage;
    event EventHandler<ExtractProgressEventArgs> ExtractProgress;

    void SetOptions(InstallerOptions installerOptions);

    /// <summary>
    /// start synchron because FileDownloader has no async download
    /// </summary>
    void Run();

    Task RunAsync();

    Task<bool> UninstallAsync();
}
