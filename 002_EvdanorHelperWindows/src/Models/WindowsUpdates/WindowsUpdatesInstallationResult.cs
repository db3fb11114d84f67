/*
 * Extends an update description with the outcome of each step of choosing, downloading and
 * installing it.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public class WindowsUpdatesInstallationResult : WindowsUpdateInfo
    {
        public int X { get; set; }
        public string ChooseResult { get; set; }
        public string Result { get; set; }
        public string DownloadResult { get; set; }
        public string InstallResult { get; set; }

        public override string ToString()
        {
            // Its own fields come first, followed by the full base summary.
            return $"WindowsUpdatesInstallationResult - X: {X}, ChooseResult: '{ChooseResult}', Result: '{Result}', DownloadResult: '{DownloadResult}', InstallResult: '{InstallResult}', {base.ToString()}";
        }
    }
}
