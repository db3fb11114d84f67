/*
 * An empty abstract base lets LDAP and CSV matching settings share one type. Both subclasses carry
 * a field list of LdapMatching pairs that is null until assigned.
 */
using System.Collections.Generic;

namespace Evdanor.Config.Models
{
    public abstract class MatchingSettings { }

    public class LdapMatchingSettings : MatchingSettings
    {
        public List<LdapMatching> Properties;
    }

    public class CsvMatchingSettings : MatchingSettings
    {
        public List<LdapMatching> Properties;
    }
}
