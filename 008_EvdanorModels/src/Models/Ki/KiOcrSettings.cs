using Evdanor.Models.Enums;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    /// <summary>
    /// Timeout is a bare int; its unit is not fixed here.
    /// </summary>
    public class KiOcrSettings
    {
        [JsonProperty("Timeout")]
        public int Timeout { get; set; }

        [JsonProperty("TrainedData")]
        public OcrTrainedData TrainedData { get; set; }

        [JsonProperty("Mode")]
        public OcrMode Mode { get; set; }
    }
}
