/*
 * The smallest installer contract: options, synchronous and asynchronous runs, and download and
 * status events, with no SetOptions method.
 */
using System;
using System.Threading.Tasks;
using Evdanor.Helper.Installer.Models;

namespace Evdanor.Helper.Installer.Interfaces;

public interface ISetDpiInstaller
{    
    InstallerOptions InstallerOptions { get; set; }
    event EventHandler<System.Net.DownloadProgressChangedEventArgs> DownloadProgressChanged;
    event EventHandler DownloadFileCompleted;
    event EventHandler<string> ActionChangedMessage;
    void Run();
    Task RunAsync();
}
