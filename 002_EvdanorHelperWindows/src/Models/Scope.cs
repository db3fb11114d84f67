/*
 * Connection state, options and path that come with a serialized object.
 */
using Newtonsoft.Json;

namespace Evdanor.Helper.Windows.Models
{
    public class Scope
    {
        public bool IsConnected { get; set; }
        public Options Options { get; set; }
        /// <summary>
        /// Bound to the JSON key "Path".
        /// </summary>
        [JsonProperty("Path")]
        public Path1 Path1 { get; set; }
    }
}
