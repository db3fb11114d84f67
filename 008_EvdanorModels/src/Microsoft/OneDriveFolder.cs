/*
 * The isDrive and isPage flags sit beside DriveId and PageId. Nothing here ties a flag to its id,
 * or HasSubfolders to SubfolderCount.
 */
namespace Evdanor.Models.Microsoft
{
    public class OneDriveFolder
    {
        public string Name { get; set; }

        public string Id { get; set; }

        public bool isDrive {get;set;}
        public string DriveId { get; set; }

        public bool isPage {get;set;}
        public string PageId { get; set; }

        public string DisplayName { get; set; }
        public string Path { get; set; }

        public bool HasSubfolders { get; set; }

        public int SubfolderCount { get; set; }
    }
}
