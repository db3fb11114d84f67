/*
 * One directory attribute as a name and a string value, as held in LdapUser.Properties; the only
 * constructor takes both.
 */
namespace Evdanor.Models.Ldap
{
    public class LdapUserProperty
    {
        public LdapUserProperty(string name, string value)
        {
            PropertyName = name;
            PropertyValue = value;
        }

        public string PropertyName { get; set; }

        public string PropertyValue { get; set; }

        public override string ToString()
        {
            return $"LdapUserProperty - Name: '{PropertyName}', Value: '{PropertyValue}'";
        }
    }
}
