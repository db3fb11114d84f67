/*
 * Data contract for one acknowledging user. Both timestamps, the deleted flag and the Guid id are
 * nullable, and EmitDefaultValue = false omits nulls, so any of them may be absent from the JSON.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// A user who acknowledged (Kenntnisnahme) a v2.0 document.
    /// </summary>
    [DataContract]
    internal class AcknowledgementUser
    {
        [DataMember(Name = "removed_acknowledgement", EmitDefaultValue = false)]
        public DateTime? RemovedAcknowledgement { get; set; }

        [DataMember(Name = "acknowledged", EmitDefaultValue = false)]
        public DateTime? Acknowledged { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "is_deleted", EmitDefaultValue = false)]
        public bool? IsDeleted { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }
    }
}
