/*
 * TLS choices for mail connections with German display texts; None = 0 is the default.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Email
{
    public enum SslOption
    {
        [Description("Keine")]
        None = 0,
        [Description("Auto SSL/TLS")]
        Auto = 1,
        [Description("SSL/TLS ab Verbindung")]
        SslOnConnect = 2,
        [Description("STARTTLS")]
        StartTls = 3,
        [Description("STARTTLS wenn verfügbar")]
        StartTlsWhenAvailable = 4,
        /// <summary>
        /// Alias of StartTls (3), not a further STARTTLS mode.
        /// </summary>
        StartTlsEncryption = StartTls,
    }
}
