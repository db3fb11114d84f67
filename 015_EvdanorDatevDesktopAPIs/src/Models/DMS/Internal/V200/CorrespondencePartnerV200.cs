using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// How a domain links its documents to correspondence partners.
    /// </summary>
    [DataContract]
    internal class CorrespondencePartnerV200
    {
        [DataMember(Name = "domain", EmitDefaultValue = false)]
        public string Domain { get; set; }

        [DataMember(Name = "link", EmitDefaultValue = false)]
        public string Link { get; set; }
    }
}
