/*
 * Lists LDAP protocol versions; VERSION, VERSION2 and VERSION_MIN all equal 2, and VERSION_MAX
 * equals 3.
 */
namespace Evdanor.Models.Ldap.Enums
{
    public enum Ldap4NetVersion
    {
        Unknown,
        LDAP_VERSION1 = 1,
        LDAP_VERSION = 2,
        LDAP_VERSION2 = 2,
        LDAP_VERSION_MIN = 2,
        LDAP_VERSION3 = 3,
        LDAP_VERSION_MAX = 3
    }
}
