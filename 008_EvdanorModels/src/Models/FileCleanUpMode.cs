namespace Evdanor.Models.Models
{
    public enum FileCleanUpMode
    {
        /// <summary>
        /// What happens to a processed file; Nothing is the default.
        /// </summary>
        Nothing,
        //move to folder
        MoveToFolder,
        //delete
        Delete
    }
}
