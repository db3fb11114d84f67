/*
 * Describes one selectable document state: a string id, a name, and the document classes it may be
 * used with.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// One state of GET /datev/api/dms/v2/documentstates.
    /// </summary>
    [DataContract]
    internal class State
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// The class ids are int?, so an entry may be null. They can be matched against
        /// ModelClass.Id or PropertyTemplate.DocumentClass.
        /// </summary>
        [DataMember(Name = "valid_document_classes", EmitDefaultValue = false)]
        public List<int?> ValidDocumentClasses { get; set; }
    }
}
