/*
 * Base license model holding a type, a description and a list of checks. Checks starts as an empty
 * list so that derived constructors can add checks to it.
 */
using Evdanor.License.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.License.Models.Licenses
{
    public class OfflineLicense
    {
        public LicenseType Type { get; set; }

        public string Description { get; set; }

        public List<LicenseCheck> Checks { get; set; }

        public OfflineLicense()
        {
            this.Checks = new List<LicenseCheck>();
        }

        public override string ToString()
        {
            return $"OfflineLicense - Type: {Type} - Description: {Description}";
        }
    }
}
