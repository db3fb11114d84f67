/*
 * An offline license extended with unlocked consultants, an agenda email and an edition. The base
 * constructor runs first, so Checks and the consultant list both start empty, not null.
 */
using Evdanor.License.Models.Enums.IndexCreator;
using System.Collections.Generic;

namespace Evdanor.License.Models.Licenses
{
    public class IndexCreatorLicense : OfflineLicense
    {
        public List<string> UnlockedDatevConsultants { get; set; }

        public string AgendaEmail { get; set; }

        public LicenseEdition LicenseEdition { get; set; }

        public IndexCreatorLicense()
        {
            this.UnlockedDatevConsultants = new List<string>();
        }

        public override string ToString()
        {
            // Replaces the base text, so Type and Description do not appear here.
            return $"IndexCreatorLicense - UnlockedDatevConsultants: '{string.Join(", ", UnlockedDatevConsultants)}', AgendaEmail: '{AgendaEmail}', LicenseEdition: '{LicenseEdition}'";
        }
    }
}
