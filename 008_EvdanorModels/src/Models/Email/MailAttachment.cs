/*
 * Describes one mail attachment, whose content can be given as bytes, as a URI or as a local file
 * path.
 */
using System;

namespace Evdanor.Models.Models.Email
{
    public class MailAttachment
    {
        public string? ContentType { get; set; }

        public string? FileName { get; set; }

        public Uri? FileUri { get; set; }

        public byte[]? ContentBytes { get; set; }

        public string? LocalFile { get; set; }

        /// <summary>
        /// Shows only the byte count of the content, which is 0 when ContentBytes is null.
        /// </summary>
        public override string ToString()
        {
            return $"MailAttachment - ContentType: '{ContentType}', FileName: '{FileName}', FileUri: '{FileUri}', ContentBytes: '{ContentBytes?.Length ?? 0} bytes, LocalFile: '{LocalFile}'";
        }
    }
}
