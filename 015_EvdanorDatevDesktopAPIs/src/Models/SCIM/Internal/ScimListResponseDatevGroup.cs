using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal
{
    /// <summary>
    /// SCIM list answer of GET /datev/api/iam/v1/Groups.
    /// </summary>
    [DataContract]
    internal class ScimListResponseDatevGroup
    {
        [DataMember(Name = "totalResults", EmitDefaultValue = false)]
        public int? TotalResults { get; set; }

        [DataMember(Name = "Resources", EmitDefaultValue = false)]
        public List<ScimDatevGroup> Resources { get; set; }
    }
}
