/*
 * Holds connection settings for a directory service: domain, credentials, port, SSL switches,
 * timeout, group and organizational-unit filters, an implementation choice and schema, scope and
 * version enums. It also carries FTP and SMB path strings. The three constructors fill different
 * subsets, and anything a constructor does not set keeps its type default.
 */
using Evdanor.Models.Ldap.Enums;

namespace Evdanor.Config.Models
{
    public class LdapSettings
    {
        public string Domain { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public bool UseSsl { get; set; }
        public int TimeoutMs { get; set; }
        public string GroupName { get; set; }
        public string OrganizationalUnit { get; set; }
        public LdapServiceImplementationType LdapServiceImplementation { get; set; }
        public Ldap4NetSchema Ldap4NetSchema { get; set; }
        public Ldap4NetSearchScope Ldap4NetSearchScope { get; set; }
        public Ldap4NetVersion Ldap4NetVersion { get; set; }
        /// <summary>
        /// These four are public fields, not properties, so tools that only read properties will
        /// not see them.
        /// </summary>
        public string FtpPathName;
        public string FtpExtraPath;
        public string SmbPathName;
        public string SmbExtraPath;

        /// <summary>
        /// When true, accepts all SSL certificates (e.g. self-signed).
        /// </summary>
        public bool SslTrustAllCertificates { get; set; }

        public LdapSettings()
        {
        }

        /// <summary>
        /// Leaves Port and TimeoutMs at 0 and UseSsl false.
        /// </summary>
        public LdapSettings(string domain, string username, string password, string groupName, string organizationalUnit)
        {
            Domain = domain;
            Username = username;
            Password = password;
            GroupName = groupName;
            OrganizationalUnit = organizationalUnit;
        }

        public LdapSettings(string domain, string username, string password, int port, bool useSsl, string groupName, string organizationalUnit)
        {
            Domain = domain;
            Username = username;
            Password = password;
            Port = port;
            UseSsl = useSsl;
            GroupName = groupName;
            OrganizationalUnit = organizationalUnit;
        }

        /// <summary>
        /// Writes the password as '***' so its value never appears. Timeout, enum choices,
        /// certificate trust and the FTP and SMB paths are not included.
        /// </summary>
        public override string ToString()
        {
            return $"LdapSettings - Domain: '{Domain}', Port: '{Port}', UseSsl: {UseSsl}, Username: '{Username}', Password: '***', GroupName: '{GroupName}', OrganizationalUnit: '{OrganizationalUnit}'";
        }
    }
}
