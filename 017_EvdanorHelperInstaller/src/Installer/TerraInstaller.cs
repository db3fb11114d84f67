/*
 * Installs one dependency from a download URL given at construction. RunAsync first returns when
 * the base class reports the package installed and up to date. Otherwise it reuses an earlier
 * download that passes the check, or downloads again when the file is missing or fails the check.
 * It then installs and cleans up as the inherited flags allow. Each step is reported twice: as a
 * German ProgressMessage for the user and as an English log line.
 */
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Config.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Models;

namespace Evdanor.Helper.Installer.Installer;

public class TerraInstaller : DependencyInstaller
{
    /// <summary>
    /// Set once in the constructor and used by RunAsync as the download source.
    /// </summary>
    private string _downloadUrl;

    public TerraInstaller(   ILogger logger,
                                    IFileDownloader fileDownloader,
                                    IRegistryHelper registryHelper,
                                    IFileWrapper fileWrapper,

                                    IProcessUtil2 processUtil2,
                                    IEvdanorElevatorHelper evdanorElevatorHelper,                                    
                                    IZip zip,
                                    IStoragePath storagePath,
                                    IInstallationPathHelper installationPathHelper,
                                    string downloadUrl
                                    ) : base(  logger,
                                                fileDownloader,
                                                registryHelper,
                                                fileWrapper,
                                                processUtil2,
                                                evdanorElevatorHelper,
                                                zip,
                                                storagePath,
                                                installationPathHelper)
    {
        _downloadUrl = downloadUrl;
    }
    
    public override async Task RunAsync()
    {
        _log.Info("RunAsync()");
        
        ProgressMessage = $"Prüfe Abhängigkeit {ApplicationName} ...";
        _log.Info($"checking dependency {ApplicationName} ...");
        
        _log.Debug($"DownloadFileName: {DownloadFileName}");
        var isDownloaded = IsDownloaded(DownloadFileName);
        _log.Debug($"isDownloaded: {isDownloaded}");

        var packageInfo = InstallerOptions.PackageInfo;

        string downloadUrl = _downloadUrl;                    
        _log.Debug($"downloadUrl: {downloadUrl}");

        // Checked before any download, so an up-to-date installation causes no network traffic.
        // The early return also skips install and clean-up.
        var isInstalledAndUpToDate = IsInstalledAndUpToDate();
        _log.Debug($"isInstalledAndUpToDate: {isInstalledAndUpToDate}");
                      
        if (isInstalledAndUpToDate)
        {
            _log.Info("installed and up to date -> quit");
            return;
        }

        // Starts true so that a missing file goes straight to the download branch below; after
        // that it is only set from CheckDownloadedFile. Example: the file is present but the check
        // fails, so downloadOk is false and the next block downloads again and rechecks.
        var downloadOk = true;
        if (isDownloaded)
        {
            ProgressMessage = $"Prüfe Download ...";
            _log.Info("check download ...");
            downloadOk = CheckDownloadedFile();
        }
        // A second failed check is neither retried nor thrown here. It only leaves downloadOk
        // false, so installation is skipped.
        if (!isDownloaded || !downloadOk)
        {            
            ProgressMessage = $"Lade {ApplicationName} herunter ...";
            _log.Info($"start download of {ApplicationName}...");
                            
            await DownloadAsync(downloadUrl, DownloadFileName);

            ProgressMessage = $"Prüfe Download ...";
            _log.Info("check download ...");
            downloadOk = CheckDownloadedFile();
        }

        var installationOk = false;
        // Installing needs both a verified download and the inherited RunInstall flag; otherwise
        // installationOk stays false.
        if (downloadOk && RunInstall)
        {
            ProgressMessage = $"Installiere {ApplicationName} ...";
            _log.Info($"installing dependency {ApplicationName} ...");
            installationOk = StartInstall();
            _log.Debug($"installationOk: {installationOk}");
        }
        else
        {
            _log.Debug("installation skipped");
        }

        // A failed or skipped install never reaches CleanUp, so a later run can still find the
        // download through IsDownloaded.
        if (installationOk && RunCleanUp)
        {
            ProgressMessage = $"Bereinigung ...";
            _log.Info($"clean up ...");
            CleanUp();
        }
    }    
}
