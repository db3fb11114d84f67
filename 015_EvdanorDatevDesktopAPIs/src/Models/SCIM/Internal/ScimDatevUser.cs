using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal
{
    /// <summary>
    /// A SCIM user of GET /datev/api/iam/v1/Users.
    /// </summary>
    [DataContract]
    internal class ScimDatevUser
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "userName", EmitDefaultValue = false)]
        public string UserName { get; set; }

        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public ScimName Name { get; set; }
    }
}
