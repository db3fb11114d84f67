/*
 * Models a directory group with its identifying names, member and subgroup counts, and lists of
 * member users and nested groups. The counts and the lists are separate values. The constructors
 * set only the counts, nothing here fills the lists or keeps the counts equal to the list sizes,
 * and ToString prints the counts but not the lists.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Ldap
{
    public class LdapGroup
    {
        public LdapGroup()
        {
                
        }

        /// <summary>
        /// GroupMembers and SubGroups stay at 0 with this constructor.
        /// </summary>
        public LdapGroup(string displayName, string distinguishedName, string name, string samAccountName, string userPrincipalName)
        {
            DisplayName = displayName;
            DistinguishedName = distinguishedName;
            Name = name;
            SamAccountName = samAccountName;
            UserPrincipalName = userPrincipalName;
        }

        public LdapGroup(string displayName, string distinguishedName, string name, string samAccountName, string userPrincipalName, int groupMembers, int subGroups)
        {
            DisplayName = displayName;
            DistinguishedName = distinguishedName;
            Name = name;
            SamAccountName = samAccountName;
            UserPrincipalName = userPrincipalName;
            GroupMembers = groupMembers;
            SubGroups = subGroups;
        }

        public string DisplayName { get; set; }

        public string DistinguishedName { get; set; }

        public string Name { get; set; }

        public string SamAccountName { get; set; }

        public string UserPrincipalName { get; set; }

        public int GroupMembers { get; set; }

        public int SubGroups { get; set; }

        /// <summary>
        /// Initializers run before every constructor body, so Users and Groups are never null after
        /// construction unless a caller assigns null.
        /// </summary>
        public List<LdapUser> Users { get; set; } = new List<LdapUser>();

        public List<LdapGroup> Groups { get; set; } = new List<LdapGroup>();

        public override string ToString()
        {
            return $"LdapGroup - DisplayName: '{DisplayName}', DistinguishedName: '{DistinguishedName}', Name: '{Name}', SamAccountName: '{SamAccountName}', userPrincipalName: '{UserPrincipalName}', GroupMembers: {GroupMembers}, SubGroups: {SubGroups}";
        }
    }
}
