/*
 * Wraps a list of DependencyInfo entries. Newtonsoft maps the property under its own name, while
 * System.Text.Json uses the camel-case key "dependencyInfos".
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Api
{
    public class Dependency
    {
        [JsonProperty]
        [JsonPropertyName("dependencyInfos")]
        public List<DependencyInfo> DependencyInfos { get; set; }
    }
}
