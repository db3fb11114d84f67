/*
 * Holds a document state as a string id and a display name, serialized under "id" and "name".
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// State (Belegstatus) of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class DocumentStateV200
    {
        /// <summary>
        /// Only Id is set here, so a state built by id alone keeps Name null, and a serializer
        /// honoring EmitDefaultValue false leaves "name" out.
        /// </summary>
        public DocumentStateV200(string id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }
    }
}
