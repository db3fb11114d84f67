/*
 * Describes how incoming mail is fetched: connection type, SSL option, server, credentials,
 * certificate checks, a folder name for each connection kind, an interval, fetch and display
 * limits, and nested M365Settings. Defaults turn on both certificate checks, set the interval to
 * 60 seconds and both counts to 20.
 */
using System;
using Evdanor.Models.Enums.Email;

namespace Evdanor.Config.Models
{
    public class MailReceiverSettings
    {
        /// <summary>
        /// A public field rather than a property, unlike every other member of this class.
        /// </summary>
        public EmailConnectionType EmailConnectionType;
        public SslOption SslOption { get; set; } = SslOption.Auto;
        public string Host { get; set; }
        public int Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int Timeout { get; set; } = 1000;
        public bool ValidateServerCertificate { get; set; } = true;
        public bool CheckCertificateRevocation { get; set; } = true;

        [Obsolete]
        public bool UseSsl { get; set; }

        public string Microsoft365MailFolderName { get; set; } = "Posteingang";
        public string IMAPMailFolderName { get; set; } = "INBOX";
        public int IntervalInSeconds { get; set; } = 60;
        public bool EnableLogging { get; set; }
        public int MaxFetchCount { get; set; } = 20;
        public int MaxDisplayCount { get; set; } = 20;

        /// <summary>
        /// Not created by default, so it is null until assigned.
        /// </summary>
        public M365Settings M365Settings { get; set; }

        public EmailSortOrder EmailSortOrder { get; set; }
    }
}
