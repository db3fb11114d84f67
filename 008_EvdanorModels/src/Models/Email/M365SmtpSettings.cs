/*
 * Extends SmtpSettings with a client id, tenant id and client secret. The class has no
 * parameterless constructor, so every value is given at creation.
 */
using Evdanor.Models.Enums.Email;

namespace Evdanor.Models.Models.Email
{
    public class M365SmtpSettings : SmtpSettings
    {
        public string? ClientId { get; set; }
        public string? TenantId { get; set; }
        public string? ClientSecret { get; set; }

        /// <summary>
        /// Passes the connection and certificate values to the nine-argument base constructor
        /// first, then stores the three extra values.
        /// </summary>
        public M365SmtpSettings(string server, int port, string user, string password, int timeout, string clientId, string tenantId, string clientSecret, SslOption sslOption, bool enableLogging, bool validateServerCertificate, bool checkCertificateRevocation) : base(server, port, user, password, timeout, sslOption, enableLogging, validateServerCertificate, checkCertificateRevocation)
        {
            ClientId = clientId;
            TenantId = tenantId;
            ClientSecret = clientSecret;
        }

        /// <summary>
        /// Replaces the secret and the password with one asterisk per character, so log output
        /// shows their length but not their content. The certificate flags are not printed.
        /// </summary>
        public override string ToString()
        {
            return $"M365SmtpSettings - ClientId: '{ClientId}', TenantId: '{TenantId}', ClientSecret: '{new string('*', ClientSecret?.Length ?? 0)}', Server: '{Server}', Port: '{Port}', User: '{User}', Password: '{new string('*', Password?.Length ?? 0)}', Timeout: '{Timeout}', SslOption: '{SslOption}', EnableLogging: '{EnableLogging}'";
        }
    }
}
