/*
 * Lists LDAP search scopes, each long alias sharing its short name's value.
 */
namespace Evdanor.Models.Ldap.Enums
{
    public enum Ldap4NetSearchScope
    {
        Unknown,
        LDAP_SCOPE_DEFAULT = -1,
        /// <summary>
        /// Follows DEFAULT's -1, so it is 0, like Unknown; ONE is 1, SUB 2 and CHILDREN 3.
        /// </summary>
        LDAP_SCOPE_BASE,
        LDAP_SCOPE_BASEOBJECT = LDAP_SCOPE_BASE,
        LDAP_SCOPE_ONE,
        LDAP_SCOPE_ONELEVEL = LDAP_SCOPE_ONE,
        LDAP_SCOPE_SUB,
        LDAP_SCOPE_SUBTREE = LDAP_SCOPE_SUB,
        LDAP_SCOPE_CHILDREN,
        LDAP_SCOPE_SUBORDINATE = LDAP_SCOPE_CHILDREN
    }
}
