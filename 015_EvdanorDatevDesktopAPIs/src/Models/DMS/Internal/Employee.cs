/*
 * Describes the employee nested in a version 2.0 document by name, active flag and int id.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Employee (Mitarbeiter) of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class Employee
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Null means the flag was not sent, which is distinct from false.
        /// </summary>
        [DataMember(Name = "is_active", EmitDefaultValue = false)]
        public bool? IsActive { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
