using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.Diag.Internal
{
    /// <summary>
    /// One domain of GET /datev/api/diagnostics/v1/domains.
    /// </summary>
    [DataContract]
    internal class Domain
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
    }
}
