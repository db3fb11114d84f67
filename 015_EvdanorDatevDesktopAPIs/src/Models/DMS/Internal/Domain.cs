/*
 * Holds a v1 domain as an int id, a name and its folders. Each DomainFolder in turn lists Register
 * entries, so the three classes form a domain, folder and register tree.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// One domain of GET /datev/api/dms/v1/domains with its folders.
    /// </summary>
    [DataContract]
    internal class Domain
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        /// <summary>
        /// Stays null when the answer has no "folders" key, while an empty array gives an empty
        /// list.
        /// </summary>
        [DataMember(Name = "folders", EmitDefaultValue = false)]
        public List<DomainFolder> Folders { get; set; }
    }
}
