/*
 * Stores the location, identity and token data of a OneDrive target, together with an access scope
 * from OneDriveAccess.
 */
#nullable disable


namespace Evdanor.Models.Common.Transfer
{
    public class OneDriveSetting : TargetPath
    {
        public string Path { get; set; }

        public string FolderId { get; set; }

        public string DriverId { get; set; }

        public string DisplayName { get; set; }

        public string SharePointUrl { get; set; }

        public string Profile { get; set; }

        public OneDriveAccess Access { get; set; }

        public string Token { get; set; }

    }

    /// <summary>
    /// Global is 0, so a setting whose Access is never assigned reads as Global.
    /// </summary>
    public enum OneDriveAccess
    {
        Global = 0,
        User = 1,
        UserAndTarget = 2,
    }
}
