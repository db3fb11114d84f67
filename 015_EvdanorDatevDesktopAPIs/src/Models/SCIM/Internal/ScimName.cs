using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal
{
    /// <summary>
    /// The "name" block of a SCIM user.
    /// </summary>
    [DataContract]
    internal class ScimName
    {
        [DataMember(Name = "givenName", EmitDefaultValue = false)]
        public string GivenName { get; set; }

        [DataMember(Name = "familyName", EmitDefaultValue = false)]
        public string FamilyName { get; set; }

        [DataMember(Name = "formatted", EmitDefaultValue = false)]
        public string Formatted { get; set; }
    }
}
