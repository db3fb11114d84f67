/*
 * Describes one Windows update as a flat set of settable properties, and ToString summarises it in
 * one line. Nothing is computed here: every value comes from whoever fills the object. The three
 * member-less behaviour classes can record only whether a value is present. The derived
 * installation-result type reuses all of these fields and this summary.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public class WindowsUpdateInfo
    {
        /// <summary>
        /// Size is kept as text, while the download bounds below are longs.
        /// </summary>
        public string Size { get; set; }
        public string Status { get; set; }
        public string ComputerName { get; set; }
        public string KB { get; set; }
        public string Title { get; set; }
        public bool AutoSelectOnWebSites { get; set; }
        /// <summary>
        /// List properties have no initializer, so they stay null until assigned.
        /// </summary>
        public List<object> BundledUpdates { get; set; }
        public bool CanRequireSource { get; set; }
        public List<string> Categories { get; set; }
        /// <summary>
        /// Null when no deadline value was supplied.
        /// </summary>
        public DateTime? Deadline { get; set; }
        public bool DeltaCompressedContentAvailable { get; set; }
        public bool DeltaCompressedContentPreferred { get; set; }
        public string Description { get; set; }
        public bool EulaAccepted { get; set; }
        public string EulaText { get; set; }
        public string HandlerID { get; set; }
        public string Identity { get; set; }
        public object Image { get; set; }
        /// <summary>
        /// Its type has no members, so it can show only whether a value was set.
        /// </summary>
        public WindowsUpdateInstallationBehavior InstallationBehavior { get; set; }
        public bool IsBeta { get; set; }
        public bool IsDownloaded { get; set; }
        public bool IsHidden { get; set; }
        public bool IsInstalled { get; set; }
        public bool IsMandatory { get; set; }
        public bool IsUninstallable { get; set; }
        public List<object> Languages { get; set; }
        public string LastDeploymentChangeTime { get; set; }
        public long MaxDownloadSize { get; set; }
        public long MinDownloadSize { get; set; }
        public List<string> MoreInfoUrls { get; set; }
        public string MsrcSeverity { get; set; }
        public int RecommendedCpuSpeed { get; set; }
        public int RecommendedHardDiskSpace { get; set; }
        public int RecommendedMemory { get; set; }
        public string ReleaseNotes { get; set; }
        public List<object> SecurityBulletinIDs { get; set; }
        public List<string> SupersededUpdateIDs { get; set; }
        public string SupportUrl { get; set; }
        public int Type { get; set; }
        public string UninstallationNotes { get; set; }
        /// <summary>
        /// Its type has no members, so it carries no data beyond presence or null.
        /// </summary>
        public WindowsUpdateUninstallationBehavior UninstallationBehavior { get; set; }
        public List<object> UninstallationSteps { get; set; }
        public List<string> KBArticleIDs { get; set; }
        public int DeploymentAction { get; set; }
        public int DownloadPriority { get; set; }
        public List<object> DownloadContents { get; set; }
        public bool RebootRequired { get; set; }
        public bool IsPresent { get; set; }
        public List<object> CveIDs { get; set; }
        public bool BrowseOnly { get; set; }
        public bool PerUser { get; set; }
        public int AutoSelection { get; set; }
        public int AutoDownload { get; set; }

        public override string ToString()
        {
            // Covers only ten of the fields: strings are printed in quotes, while numbers and
            // flags are printed bare.
            return $"WindowsUpdateInfo - Size: {Size}, MinDownloadSize: {MinDownloadSize}, MaxDownloadSize: {MaxDownloadSize}, Status: '{Status}', KB: '{KB}', Title: '{Title}', Type: {Type}, RebootRequired: {RebootRequired}, IsPresent: {IsPresent}, ComputerName: '{ComputerName}'";
        }
    }
}
