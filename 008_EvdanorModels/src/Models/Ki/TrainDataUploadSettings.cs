/*
 * Upload timing for training data: whether to upload at start, and whether to upload at a time
 * that is held as a string.
 */
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class TrainDataUploadSettings
    {
        [JsonProperty("UploadAtStart")]
        public bool UploadAtStart { get; set; }

        [JsonProperty("UploadAtTimeEnabled")]
        public bool UploadAtTimeEnabled { get; set; }

        [JsonProperty("UploadAtTime")]
        public string? UploadAtTime { get; set; }
    }
}
