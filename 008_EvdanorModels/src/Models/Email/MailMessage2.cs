/*
 * Holds one mail message: header fields, HTML and plain bodies, preformatted date and time text,
 * and attachments. SenderText and MessageText are recomputed on each read, and MessageText passes
 * PlainText through RemoveBlankLines.
 */
using System;
using System.Collections.Generic;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Email
{
    public class MailMessage2
    {
        public string? MessageId { get; set; }
        
        public DateTime DateTime { get; set; }
        
        public string? FromMail { get; set; }
        
        public string? FromName { get; set; }
        
        public string? ToMail { get; set; }
        
        public string? ToName { get; set; }
        
        public string? Subject { get; set; }

        /// <summary>
        /// Joins name and address with a space; a null part becomes empty, so a missing name leaves
        /// a leading space.
        /// </summary>
        public string SenderText
        {
            get { return FromName + " " + FromMail; }
        }

        public string? DateText { get; set; }

        public string? TimeText { get; set; }

        public string MessageText
        {
            get { return RemoveBlankLines(PlainText); }
        }

        public string? HtmlText { get; set; }

        public string? PlainText { get; set; }

        /// <summary>
        /// AttachmentsCount is set separately and is not derived from the Attachments list;
        /// ToString prints this count.
        /// </summary>
        public int AttachmentsCount { get; set; }

        public List<MailAttachment> Attachments { get; set; }
        
        public MailMessage2()
        {
            Attachments = new List<MailAttachment>();
        }

        public override string ToString()
        {
            return $"MailMessage - FromMail: '{FromMail}', FromName: '{FromName}', ToMail: '{ToMail}', ToName: '{ToName}', Subject: '{Subject}', HtmlText: '{HtmlText?.Length} chars', PlainText: '{PlainText?.Length} chars', Attachments: '{AttachmentsCount}'";
        }
        /// <summary>
        /// Replaces each pair of CRLFs with one CRLF until no pair remains. For example,
        /// "a\r\n\r\n\r\nb" becomes "a\r\n\r\nb" after the first Replace and "a\r\nb" after the
        /// second. Bare LF line ends and lines holding only spaces are left unchanged.
        /// </summary>
        string RemoveBlankLines(string? text)
        {
            if (text == null)
            {
                return string.Empty;
            }

            var token = "\r\n";
            while (text.Contains(token + token))
            {
                text = text.Replace(token + token, token);
            }

            return text;
        }
    }
}
