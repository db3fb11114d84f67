using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// One register of a folder in GET /datev/api/dms/v2/domains.
    /// </summary>
    [DataContract]
    internal class RegisterV200
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
    }
}
