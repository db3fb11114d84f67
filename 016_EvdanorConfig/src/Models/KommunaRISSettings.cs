/*
 * Holds export settings made of three organization entries (Auftragnehmer, Auftraggeber, Pfleger),
 * a Verfahren entry, a STAPEL_NAME prefix and a list mapping CSV column names to XML attribute
 * names. The constructor creates every nested object and loads the default mappings, so none of
 * them is null on a new instance. GetDefaultAttributeMappings builds a fresh list on each call.
 * Editing one settings object's mappings therefore never changes another instance or later
 * defaults.
 */
using System.Collections.Generic;
using Evdanor.Models.Enums;


namespace Evdanor.Config.Models
{
    public class KommunaRISSettings
    {
        /// <summary>
        /// The three organization properties get separate objects, so editing one does not change
        /// the others.
        /// </summary>
        public KommunaRISOrganization Auftragnehmer { get; set; }
        public KommunaRISOrganization Auftraggeber { get; set; }
        public KommunaRISVerfahren Verfahren { get; set; }
        public KommunaRISOrganization Pfleger { get; set; }

        /// <summary>
        /// Prefix for STAPEL_NAME when not set in the LDIF.
        /// The Aktenzeichen is appended automatically (e.g., "Transfervermerk 02/0200/596/2026").
        /// </summary>
        public string StapelNamePrefix { get; set; }

        public List<KommunaRISAttributeMapping> AttributeMappings { get; set; }

        public KommunaRISSettings()
        {
            Auftragnehmer = new KommunaRISOrganization();
            Auftraggeber = new KommunaRISOrganization();
            Verfahren = new KommunaRISVerfahren();
            Pfleger = new KommunaRISOrganization();
            StapelNamePrefix = "Transfervermerk";
            // Calls the factory, so each instance owns its list; a shared static list would let
            // edits leak between instances.
            AttributeMappings = GetDefaultAttributeMappings();
        }

        /// <summary>
        /// Returns 19 mappings in the listed order. The first nine keep the same name on both
        /// sides. The ten KD_ columns are renamed, for example "KD_Barcode" becomes "BarcodeID" and
        /// "KD_Bemerkung" becomes "Bemerkung1". Umlauts change in both directions: "KD_Zähler" maps
        /// to "Zaehler", while "KD_amtlicheFlaeche" maps to "amtlicheFläche". Any matching must
        /// therefore use these exact spellings.
        /// </summary>
        public static List<KommunaRISAttributeMapping> GetDefaultAttributeMappings()
        {
            return new List<KommunaRISAttributeMapping>
            {
                new KommunaRISAttributeMapping { CsvColumnName = "Aktenzeichen", XmlAttributeName = "Aktenzeichen" },
                new KommunaRISAttributeMapping { CsvColumnName = "Name", XmlAttributeName = "Name" },
                new KommunaRISAttributeMapping { CsvColumnName = "Vorgang_Suche_LfdNr", XmlAttributeName = "Vorgang_Suche_LfdNr" },
                new KommunaRISAttributeMapping { CsvColumnName = "Vorgang_Suche_Attribut_RIWAID", XmlAttributeName = "Vorgang_Suche_Attribut_RIWAID" },
                new KommunaRISAttributeMapping { CsvColumnName = "Vorgang_Suche_Aktenzeichen", XmlAttributeName = "Vorgang_Suche_Aktenzeichen" },
                new KommunaRISAttributeMapping { CsvColumnName = "Vorgang_Suche_Name", XmlAttributeName = "Vorgang_Suche_Name" },
                new KommunaRISAttributeMapping { CsvColumnName = "VorgangAktenzeichen", XmlAttributeName = "VorgangAktenzeichen" },
                new KommunaRISAttributeMapping { CsvColumnName = "VorgangName", XmlAttributeName = "VorgangName" },
                new KommunaRISAttributeMapping { CsvColumnName = "VorgangRegisterName", XmlAttributeName = "VorgangRegisterName" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Barcode", XmlAttributeName = "BarcodeID" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_LfdNr", XmlAttributeName = "LfdNr" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Gemarkung", XmlAttributeName = "Gemarkung" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Flur", XmlAttributeName = "Flur" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Zähler", XmlAttributeName = "Zaehler" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Nenner", XmlAttributeName = "Nenner" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_amtlicheFlaeche", XmlAttributeName = "amtlicheFläche" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Flurstueck", XmlAttributeName = "Flurstueck" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Bemerkung", XmlAttributeName = "Bemerkung1" },
                new KommunaRISAttributeMapping { CsvColumnName = "KD_Registratur", XmlAttributeName = "Registratur" },
            };
        }
    }

    /// <summary>
    /// One column-to-attribute pair whose names default to empty strings, not null. ToString
    /// yields, for example, "KD_Flur → Flur".
    /// </summary>
    public class KommunaRISAttributeMapping
    {
        public string CsvColumnName { get; set; } = string.Empty;
        public string XmlAttributeName { get; set; } = string.Empty;
        public override string ToString() => $"{CsvColumnName} → {XmlAttributeName}";
    }

    /// <summary>
    /// Every field starts as an empty string, so none is null on a new instance.
    /// </summary>
    public class KommunaRISOrganization
    {
        public string Name { get; set; } = string.Empty;
        public string Strasse { get; set; } = string.Empty;
        public string PLZ { get; set; } = string.Empty;
        public string Ort { get; set; } = string.Empty;
        public string Organisationseinheit { get; set; } = string.Empty;
    }

    /// <summary>
    /// Bezeichnung, Auspraegung and Version have non-empty defaults, while Stand starts empty.
    /// </summary>
    public class KommunaRISVerfahren
    {
        public string Bezeichnung { get; set; } = "Digitalisierung von Akten";
        public string Auspraegung { get; set; } = "Standard";
        public string Version { get; set; } = "1.0";
        public string Stand { get; set; } = string.Empty;
    }
}
