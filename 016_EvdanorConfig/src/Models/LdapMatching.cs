/*
 * Pairs an LDAP name with a user name. ToString joins both by string concatenation, so a null name
 * shows as empty text rather than throwing.
 */
namespace Evdanor.Config.Models
{
    public class LdapMatching
    {
        public string LdapName { get; set; }
        public string UserName { get; set; }

        public LdapMatching() { }

        public LdapMatching(string ldapName, string userName)
        {
            LdapName = ldapName;
            UserName = userName;
        }

        public override string ToString()
        {
            return "LdapMatching - LdapName: " + LdapName +
                ", UserName: " + UserName;
        }
    }
}
