using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal
{
    /// <summary>
    /// A SCIM group of GET /datev/api/iam/v1/Groups.
    /// </summary>
    [DataContract]
    internal class ScimDatevGroup
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }
    }
}
