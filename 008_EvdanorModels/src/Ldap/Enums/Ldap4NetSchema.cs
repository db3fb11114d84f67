/*
 * Lists LDAP connection schemes, with Unknown as the zero default.
 */
namespace Evdanor.Models.Ldap.Enums
{
    public enum Ldap4NetSchema
    {
       Unknown,
       LDAP,
       LDAPS,
       LDAPI
    }
}
