/*
 * Wraps the creation of mail attachments, either from a file path or from a stream with a name and
 * media type.
 */
using System.IO;
using System.Net.Mail;

namespace Evdanor.Models.Interfaces.Wrapper
{
    public interface IAttachmentWrapper
    {
        Attachment CreateAttachment(string fileName);
        Attachment CreateAttachment(Stream stream, string name, string mediaType);
    }
}
