/*
 * Property bag for mail options with no initialisers, so SmtpSettings and the other references
 * stay null until assigned.
 */
using Evdanor.Models.Models.Email;
using System;

namespace Evdanor.Config.Models
{
    [Serializable]
    public class MailSettings
    {
        public string EmailDesignTemplateName { get; set; }
        public SmtpSettings SmtpSettings { get; set; }
        public MailerImplementation MailerImplementation { get; set; }
        public bool EnableMailLog { get; set; }
    }
}
