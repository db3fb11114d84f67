/*
 * Describes one folder of a version 2.0 domain: an int id, a name and its RegisterV200 list.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// One folder of a domain in GET /datev/api/dms/v2/domains.
    /// </summary>
    [DataContract]
    internal class FolderV200
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Null when the key is absent, and an empty list when the array is empty.
        /// </summary>
        [DataMember(Name = "registers", EmitDefaultValue = false)]
        public List<RegisterV200> Registers { get; set; }
    }
}
