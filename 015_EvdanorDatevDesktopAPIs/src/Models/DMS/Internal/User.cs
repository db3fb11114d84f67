/*
 * Identifies a DATEV user or user group by Guid, with its name and flags for deleted and group
 * status.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// DATEV user (or user group) a document belongs to.
    /// </summary>
    [DataContract]
    internal class User
    {
        /// <summary>
        /// Sets only the Guid, so a user referred to by id keeps the other members null, and they
        /// are omitted.
        /// </summary>
        public User(Guid? id = default)
        {
            Id = id;
        }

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
