/*
 * Holds a OneDrive location as public fields: path, drive and folder ids, profile and token.
 */
namespace Evdanor.Models.Models.OneDrive
{
    public class OneDriveStructure
    {
        public string Path;
        public string DriveId;
        public string FolderId;
        public string Profile;
        public string Token;
    }
}
