using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// The user who last revised a v2.0 document.
    /// </summary>
    [DataContract]
    internal class AllOfDocumentRevisionUser
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "is_deleted", EmitDefaultValue = false)]
        public bool? IsDeleted { get; set; }

        [DataMember(Name = "is_user_group", EmitDefaultValue = false)]
        public bool? IsUserGroup { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }
    }
}
