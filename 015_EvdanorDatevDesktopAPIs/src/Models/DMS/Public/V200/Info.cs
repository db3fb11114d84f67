/*
 * Holds environment, feature, version, data path, install flag and Guid id, all settable. Its one
 * constructor makes every parameter optional, so new Info() works and leaves every property null
 * except Version.
 */
using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    public class Info
    {
        public Info(
            string? environment = default,
            string? feature = default,
            float version = default,
            string? dataPath = default,
            bool? isClientInstalled = default,
            Guid? id = default
        )
        {
            Environment = environment;
            Feature = feature;
            Version = version;
            DataPath = dataPath;
            IsClientInstalled = isClientInstalled;
            this.Id = id;
        }

        public string? Environment { get; set; }

        public string? Feature { get; set; }

        /// <summary>
        /// Version is a non-nullable float, unlike the other properties, so an omitted value reads
        /// as 0 and ToString prints "Version: 0" instead of an empty value; an unset version cannot
        /// be told apart from a zero one.
        /// </summary>
        public float Version { get; set; }

        public string? DataPath { get; set; }

        public bool? IsClientInstalled { get; set; }

        public Guid? Id { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Info {\n");
            sb.Append("  Environment: ").Append(Environment).Append("\n");
            sb.Append("  Feature: ").Append(Feature).Append("\n");
            sb.Append("  Version: ").Append(Version).Append("\n");
            sb.Append("  DataPath: ").Append(DataPath).Append("\n");
            sb.Append("  IsClientInstalled: ").Append(IsClientInstalled).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
