/*
 * Integer separation thresholds at three levels for regular models and two for fusion models, each
 * under a JSON key equal to its name.
 */
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class SeparationThreshold
    {
        [JsonProperty("High")]
        public int High { get; set; }

        [JsonProperty("Medium")]
        public int Medium { get; set; }

        [JsonProperty("Low")]
        public int Low { get; set; }

        [JsonProperty("FusionHigh")]
        public int FusionHigh { get; set; }

        [JsonProperty("FusionMedium")]
        public int FusionMedium { get; set; }
    }
}
