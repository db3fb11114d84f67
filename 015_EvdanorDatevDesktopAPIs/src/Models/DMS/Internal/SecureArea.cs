using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Secure area (Sicherheitsbereich) of a v2.0 document.
    /// </summary>
    [DataContract]
    internal class SecureArea
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }
    }
}
