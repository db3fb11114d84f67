using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal
{
    /// <summary>
    /// SCIM list answer of GET /datev/api/iam/v1/Users.
    /// </summary>
    [DataContract]
    internal class ScimListResponseDatevUser
    {
        [DataMember(Name = "totalResults", EmitDefaultValue = false)]
        public int? TotalResults { get; set; }

        [DataMember(Name = "Resources", EmitDefaultValue = false)]
        public List<ScimDatevUser> Resources { get; set; }
    }
}
