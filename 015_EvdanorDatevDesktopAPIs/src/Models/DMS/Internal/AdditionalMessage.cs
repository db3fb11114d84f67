/*
 * Data contract for one extra message of an error body. Id, description and type are plain strings
 * and are left out of serialized output when null.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal
{
    /// <summary>
    /// Further message of an error body.
    /// </summary>
    [DataContract]
    internal class AdditionalMessage
    {
        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "type", EmitDefaultValue = false)]
        public string Type { get; set; }
    }
}
