/*
 * A named filename pattern with its PatternType; ToString leaves out the pattern text itself.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.FileName
{
    /// <summary>
    /// Registers the CSV subclass with XmlSerializer and DataContractSerializer, so a subclass
    /// instance stored where a FilenamePattern is declared serializes and reads back as the
    /// subclass.
    /// </summary>
    [XmlInclude(typeof(CsvInputFilenamePattern))]
    [KnownType(typeof(CsvInputFilenamePattern))]
    public class FilenamePattern
    {
        public string? Name { get; set; }

        public string? Pattern { get; set; }

        public PatternType PatternType { get; set; }

        public override string ToString()
        {
            return $"FilenamePattern - Name: '{Name}', FilenamePatternType: '{PatternType}'";
        }
    }
}
