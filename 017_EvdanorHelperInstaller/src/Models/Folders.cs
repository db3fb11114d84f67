/*
 * Holds the folder paths that installers combine with file names; each one stays null until
 * assigned.
 */
namespace Evdanor.Helper.Installer.Models
{
    public class Folders
    {
        public string AutostartFolder    { get; set; }
        public string DesktopFolder      { get; set; }
        public string PublicDesktopFolder { get; set; }
        public string DownloadFolder     { get; set; }
        public string UserStartupFolder  { get; set; }
        public string CommonStartupFolder { get; set; }
    }
}
