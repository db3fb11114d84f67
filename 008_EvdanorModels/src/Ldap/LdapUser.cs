/*
 * Models a directory user with identifying names, a count of the groups it belongs to, and a list
 * of name/value attributes. The four constructors fill progressively more fields. Anything a
 * constructor omits keeps its default: null for strings and the list, 0 for MemberOfGroups.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Ldap
{
    public class LdapUser
    {
        public LdapUser()
        {
                
        }
        /// <summary>
        /// Only Name and Properties are set here; the other names stay null and MemberOfGroups
        /// stays 0.
        /// </summary>
        public LdapUser(string name, List<LdapUserProperty> properties)
        {
            Name = name;
            // Stores the caller's list reference rather than a copy, so later changes to that list
            // show up here, and changes here show up in the caller's list.
            Properties = properties;
        }

        public LdapUser(string displayName, string distinguishedName, string name, string samAccountName, string userPrincipalName, List<LdapUserProperty> properties)
        {
            DisplayName = displayName;
            DistinguishedName = distinguishedName;
            Name = name;
            SamAccountName = samAccountName;
            UserPrincipalName = userPrincipalName;
            Properties = properties;
        }

        public LdapUser(string displayName, string distinguishedName, string name, string samAccountName, string userPrincipalName, List<LdapUserProperty> properties, int memberOfGroups)
        {
            DisplayName = displayName;
            DistinguishedName = distinguishedName;
            Name = name;
            SamAccountName = samAccountName;
            UserPrincipalName = userPrincipalName;
            Properties = properties;
            MemberOfGroups = memberOfGroups;
        }

        public string DisplayName { get; set; }

        public string DistinguishedName { get; set; }

        public string Name { get; set; }

        public string SamAccountName { get; set; }

        public string UserPrincipalName { get; set; }

        /// <summary>
        /// This is a plain count, set by the seven-argument constructor or through its setter; the
        /// class holds no list of the groups themselves.
        /// </summary>
        public int MemberOfGroups { get; set; }

        /// <summary>
        /// No initializer; ToString reports 0 if this is null.
        /// </summary>
        public List<LdapUserProperty> Properties { get; set; }

        public override string ToString()
        {
            return $"LdapUser - DisplayName: '{DisplayName}', DistinguishedName: '{DistinguishedName}', Name: '{Name}', SamAccountName: '{SamAccountName}', userPrincipalName: '{UserPrincipalName}', MemberOfGroups: {MemberOfGroups}, Properties: {(Properties?.Count ?? 0)}";
        }
    }
}
