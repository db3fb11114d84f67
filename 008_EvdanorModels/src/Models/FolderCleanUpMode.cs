namespace Evdanor.Models.Models
{
    public enum FolderCleanUpMode
    {
        /// <summary>
        /// What happens to a processed folder; Nothing is the default.
        /// </summary>
        Nothing,
        //move to folder
        MoveToFolder,
        //delete
        Delete
    }
}
