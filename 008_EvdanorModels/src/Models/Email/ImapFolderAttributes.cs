/*
 * Snapshot of one IMAP folder: its short and full names, its message and unread counts, and
 * whether it is open.
 */
namespace Evdanor.Models.Models.Email
{
    public class ImapFolderAttributes
    {
        public string? Name { get; set; }
        public string? FullName { get; set; }
        public int Count { get; set; }
        public int Unread { get; set; }
        public bool IsOpen { get; set; }
    }
}
