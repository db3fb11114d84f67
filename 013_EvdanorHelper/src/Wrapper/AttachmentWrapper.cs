/*
 * Creates System.Net.Mail attachments behind an interface, either from a file path or from a
 * stream with a display name and media type.
 */
using System.IO;
using System.Net.Mail;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Wrapper
{
    public class AttachmentWrapper : IAttachmentWrapper
    {
        public Attachment CreateAttachment(string fileName)
        {
            return new Attachment(fileName);
        }

        public Attachment CreateAttachment(Stream stream, string name, string mediaType)
        {
            return new Attachment(stream, name, mediaType);
        }
    }
}
