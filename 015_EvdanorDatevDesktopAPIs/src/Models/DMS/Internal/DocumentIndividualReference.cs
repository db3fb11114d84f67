/*
 * Data contract for an individual reference of a document. The constructor fills only Id, and a
 * null Name is omitted, so new DocumentIndividualReference(7) serializes as {"id":7}.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Individual reference (Individueller Bezug) of a document.
    /// </summary>
    [DataContract]
    internal class DocumentIndividualReference
    {
        public DocumentIndividualReference(int? id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
