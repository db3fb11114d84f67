/*
 * Data contract for a document domain. The constructor sets only Id and leaves Name null, so new
 * DocumentDomain(2) serializes with just "id":2.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Domain (Dokumentenbereich) of a document.
    /// </summary>
    [DataContract]
    internal class DocumentDomain
    {
        public DocumentDomain(int? id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
