/*
 * Defines an SMTP mail sender. Connection settings are held as properties and can also be set
 * together through SetSmtp. A MailMessage can be built from parts and then sent asynchronously, or
 * sent directly from its parts.
 */
using System.Collections.Generic;
using System.Net.Mail;
using System.Threading.Tasks;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Models.Interfaces
{
    public interface IEmail
    {
        #region Properties

        string SmtpServer { get; set; }
        int    SmtpPort   { get; set; }
        string SmtpUser   { get; set; }
        string SmtpPassword   { get; set; }
        int    TimeOut    { get; set; }
        bool   EnableSSL  { get; set; }

        ILogger _log { get; set; }

        #endregion

        #region Public methods

        void SetSmtp(string smtpServer, int smtpPort, string smtpUser, string smtpPassword, int timeout, bool enableSsl);
        
        /// <summary>
        /// Takes both a plain and an HTML body, whereas CreateEmail takes a single body string;
        /// attachments default to null.
        /// </summary>
        Task SendAsync(string sender, string recipient, string subject, string bodyPlain, string bodyHTML, List<System.Uri> attachments = null);

        Task SendAsync(MailMessage mailMessage);

        MailMessage CreateEmail(string sender, string recipient, string subject, string body, List<System.Uri> attachments = null);

        /// <summary>
        /// Server, port and credentials come as arguments here, while timeout and the SSL flag have
        /// no parameter.
        /// </summary>
        Task SendEmailAsync(MailMessage Email, string smtpServer, int smtpPort, string smtpUser, string smtpPassword);
        #endregion
    }
}
