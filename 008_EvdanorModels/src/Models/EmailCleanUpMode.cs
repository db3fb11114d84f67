namespace Evdanor.Models.Models
{
    /// <summary>
    /// Enum EmailCleanUpMode
    /// </summary>
    /// <seealso cref="System.IFormattable" />
    /// <seealso cref="System.IConvertible" />
    /// <seealso cref="System.IComparable" />
    public enum EmailCleanUpMode
    {
        /// <summary>
        /// What happens to a processed mail; Nothing is the zero value and so the default.
        /// </summary>
        Nothing,
        //archive
        Archive,
        //mark as read
        MarkAsRead,
        //move to folder
        MoveToFolder,
        //delete
        Delete
    }
}
