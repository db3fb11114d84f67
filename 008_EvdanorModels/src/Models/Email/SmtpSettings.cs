/*
 * Holds SMTP connection settings: server, port, login, timeout, TLS mode, logging, and two
 * certificate checks. The class is marked Serializable. It has a parameterless constructor and two
 * filled-in constructors that differ only in whether they take the certificate flags.
 */
using System;
using Evdanor.Models.Enums.Email;

namespace Evdanor.Models.Models.Email
{
    [Serializable]
    public class SmtpSettings
    {
        public string? Server { get; set; }

        public int Port { get; set; }

        public string? User { get; set; }

        public string? Password { get; set; }

        public int Timeout { get; set; }

        [Obsolete]
        public bool EnableSsl { get; set; }

        public SslOption SslOption { get; set; } = SslOption.Auto;

        public bool EnableLogging { get; set; }

        /// <summary>
        /// Both certificate checks default to true. The seven-argument constructor keeps these
        /// defaults, while the nine-argument constructor overrides them.
        /// </summary>
        public bool ValidateServerCertificate { get; set; } = true;
        public bool CheckCertificateRevocation { get; set; } = true;

        public SmtpSettings()
        {
        }

        public SmtpSettings(string server, int port, string user, string password, int timeout, SslOption sslOption, bool enableLogging)
        {
            Server = server;
            Port = port;
            User = user;
            Password = password;
            Timeout = timeout;
            SslOption = sslOption;
            EnableLogging = enableLogging;
        }

        public SmtpSettings(string server, int port, string user, string password, int timeout, SslOption sslOption, bool enableLogging, bool validateServerCertificate, bool checkCertificateRevocation)
        {
            Server = server;
            Port = port;
            User = user;
            Password = password;
            Timeout = timeout;
            SslOption = sslOption;
            EnableLogging = enableLogging;
            ValidateServerCertificate = validateServerCertificate;
            CheckCertificateRevocation = checkCertificateRevocation;
        }

        public override string ToString()
        {
            // Masks the password with one asterisk per character. ValidateServerCertificate,
            // CheckCertificateRevocation and the obsolete EnableSsl are not printed.
            return $"SmtpSettings - Server: '{Server}', Port: '{Port}', User: '{User}', Password: '{new string('*', Password?.Length ?? 0)}', Timeout: '{Timeout}', SslOption: '{SslOption}', EnableLogging: '{EnableLogging}'";
        }
    }
}
