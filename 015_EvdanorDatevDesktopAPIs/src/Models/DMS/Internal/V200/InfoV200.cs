/*
 * Carries the same fields as the v1.2 Info plus Environment, for answers read by the version 2.0
 * requests.
 */
using System.Runtime.Serialization;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200
{
    /// <summary>
    /// Answer of GET /datev/api/dms/v2/info.
    /// </summary>
    [DataContract]
    internal class InfoV200
    {
        [DataMember(Name = "environment", EmitDefaultValue = false)]
        public string Environment { get; set; }

        [DataMember(Name = "feature", EmitDefaultValue = false)]
        public string Feature { get; set; }

        /// <summary>
        /// A float, so a version such as 2.1 is held approximately. Compare it with a tolerance.
        /// </summary>
        [DataMember(Name = "version", EmitDefaultValue = false)]
        public float? Version { get; set; }

        [DataMember(Name = "data_path", EmitDefaultValue = false)]
        public string DataPath { get; set; }

        [DataMember(Name = "is_client_installed", EmitDefaultValue = false)]
        public bool? IsClientInstalled { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public Guid? Id { get; set; }
    }
}
