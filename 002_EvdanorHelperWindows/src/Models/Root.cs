/*
 * Models a JSON object that pairs WMI system properties (__CLASS, __PATH and the rest) with hotfix
 * fields such as HotFixID, InstalledBy and CSName, for deserialization with Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Evdanor.Helper.Windows.Models
{
    public class Root
    {
        public Scope Scope { get; set; }
        /// <summary>
        /// The JSON key "Path" is read into and written from this property.
        /// </summary>
        [JsonProperty("Path")]
        public Path1 Path1 { get; set; }
        public Options Options { get; set; }
        public ClassPath ClassPath { get; set; }
        public List<Property> Properties { get; set; }
        public List<SystemProperty> SystemProperties { get; set; }
        public List<Qualifier> Qualifiers { get; set; }
        /// <summary>
        /// Properties typed object hold whatever JSON value arrives, including null, without a
        /// fixed shape.
        /// </summary>
        public object Site { get; set; }
        public object Container { get; set; }
        public string PSComputerName { get; set; }
        public object InstalledOn { get; set; }
        /// <summary>
        /// If the key is missing, this count stays 0.
        /// </summary>
        public int __GENUS { get; set; }
        public string __CLASS { get; set; }
        public string __SUPERCLASS { get; set; }
        public string __DYNASTY { get; set; }
        public string __RELPATH { get; set; }
        public int __PROPERTY_COUNT { get; set; }
        public List<string> __DERIVATION { get; set; }
        public string __SERVER { get; set; }
        public string __NAMESPACE { get; set; }
        public string __PATH { get; set; }
        public string Caption { get; set; }
        public string CSName { get; set; }
        public string Description { get; set; }
        public string FixComments { get; set; }
        public string HotFixID { get; set; }
        public object InstallDate { get; set; }
        public string InstalledBy { get; set; }
        public object Name { get; set; }
        public string ServicePackInEffect { get; set; }
        public object Status { get; set; }
    }
}
