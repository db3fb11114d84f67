/*
 * Data contract for a document's property template. The constructor takes an optional supplement
 * and id and leaves Name null. Because nulls are omitted, new DocumentPropertyTemplates("x", 2)
 * serializes with only supplement "x" and id 2.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Property template (Eigenschaftsvorlage) of a v2.0 document and its supplement text.
    /// </summary>
    [DataContract]
    internal class DocumentPropertyTemplates
    {
        public DocumentPropertyTemplates(string supplement = default, int? id = default)
        {
            Supplement = supplement;
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "supplement", EmitDefaultValue = false)]
        public string Supplement { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
