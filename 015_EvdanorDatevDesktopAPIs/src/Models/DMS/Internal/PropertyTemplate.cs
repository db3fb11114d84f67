/*
 * Describes one property template: a name, an int id, the document class it belongs to as a bare
 * int, a supplement text, and document type numbers for inbox and outbox.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// One entry of GET /datev/api/dms/v2/property-templates.
    /// </summary>
    [DataContract]
    internal class PropertyTemplate
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Held as a plain int rather than a ModelClass object, so it can be compared with
        /// ModelClass.Id or with the entries of State.ValidDocumentClasses.
        /// </summary>
        [DataMember(Name = "document_class", EmitDefaultValue = false)]
        public int? DocumentClass { get; set; }

        [DataMember(Name = "supplement", EmitDefaultValue = false)]
        public string Supplement { get; set; }

        /// <summary>
        /// Inbox and outbox type numbers are separate, and either can be null when the template
        /// sets only one direction.
        /// </summary>
        [DataMember(Name = "inbox_document_type_number", EmitDefaultValue = false)]
        public int? InboxDocumentTypeNumber { get; set; }

        [DataMember(Name = "outbox_document_type_number", EmitDefaultValue = false)]
        public int? OutboxDocumentTypeNumber { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
