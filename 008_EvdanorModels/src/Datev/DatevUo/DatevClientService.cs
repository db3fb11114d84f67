/*
 * Pairs a service name with a scope list that the constructor starts empty. ToString prints Name
 * "S" with scopes a and b as "S [a, b]", and with no scopes as "S []".
 */
using System.Collections.Generic;
using System.Linq;

namespace Evdanor.Models.Datev.DatevUo
{
    public class DatevClientService
    {
        public string Name { get; set; }

        public List<string> Scopes { get; set; }

        public DatevClientService()
        {
            Scopes = new List<string>();
        }

        public override string ToString()
        {
            return Name + " [" + string.Join(", ", Scopes) + "]";
        }
    }
}
