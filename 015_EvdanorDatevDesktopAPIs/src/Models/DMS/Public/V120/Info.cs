/*
 * Holds a feature name, a nullable float version, a data path, an install flag and a Guid id, all
 * settable. ToString joins them on one line, and a null value leaves an empty slot, e.g. "Feature:
 * , Version: 1.2".
 */
namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120
{
    public class Info
    {
        public Guid? Id { get; set; }

        public string? Feature { get; set; }

        public float? Version { get; set; }

        public string? DataPath { get; set; }

        public bool? IsClientInstalled { get; set; }

        public Info()
        {
        }

        /// <summary>
        /// Every parameter is optional, but new Info() still binds to the parameterless
        /// constructor, because that overload needs no defaults filled in.
        /// </summary>
        public Info(string? feature = default, float? version = default, string? dataPath = default, bool? isClientInstalled = default, Guid? id = default)
        {
            Feature = feature;
            Version = version;
            DataPath = dataPath;
            IsClientInstalled = isClientInstalled;
            this.Id = id;
        }

        public override string ToString()
        {
            return $"Info - Id: {Id}, Feature: {Feature}, Version: {Version}, DataPath: {DataPath}, IsClientInstalled: {IsClientInstalled}";
        }
    }
}
