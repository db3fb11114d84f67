/*
 * Data contract for a document folder. Name is left out when null, so new DocumentFolder(5)
 * serializes as {"id":5} and carries only the reference.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Folder (Ordner) of a document.
    /// </summary>
    [DataContract]
    internal class DocumentFolder
    {
        public DocumentFolder(int? id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
