/*
 * Flags that record which download and install stages were invoked and whether each succeeded;
 * every flag starts as false.
 */
namespace Evdanor.Helper.Installer.Models
{
    public class InstallerResult
    {
        public bool IsDownloadInvoked    { get; set; } = false;
        public bool IsDownloaded         { get; set; } = false;
        public bool DownloadSuccessful   { get; set; } = false;
        public bool IsInstallationInvoked { get; set; } = false;
        public bool IsInstalled           { get; set; } = false;
        public bool InstallSuccessful  { get; set; } = false;
    }
}
