/*
 * Describes one version 2.0 domain: int id, name, a selected flag, how it links correspondence
 * partners, and its folders. Each folder holds RegisterV200 entries.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// One domain of GET /datev/api/dms/v2/domains with its folders and registers.
    /// </summary>
    [DataContract]
    internal class DomainV200
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "is_selected", EmitDefaultValue = false)]
        public bool? IsSelected { get; set; }

        [DataMember(Name = "correspondence_partner", EmitDefaultValue = false)]
        public CorrespondencePartnerV200 CorrespondencePartner { get; set; }

        /// <summary>
        /// The JSON key is the singular "folder", yet it holds a list of FolderV200.
        /// </summary>
        [DataMember(Name = "folder", EmitDefaultValue = false)]
        public List<FolderV200> Folder { get; set; }
    }
}
