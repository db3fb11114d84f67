using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Document class of a DMS document (1 = Dokument, 3 = Beleg, ...) as the JSON object "class".
    /// </summary>
    [DataContract]
    internal class Class
    {
        public Class(int? id = default)
        {
            Id = id;
        }

        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public int? Id { get; set; }
    }
}
