/*
 * Switches for collecting training data and for the outputs produced with it, plus nested upload
 * timing.
 */
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class TrainDataSettings
    {
        /// <summary>
        /// Read from the JSON key "Enabled", not from the property name.
        /// </summary>
        [JsonProperty("Enabled")]
        public bool CollectingEnabled { get; set; }

        [JsonProperty("CreateOcr")]
        public bool CreateOcr { get; set; }

        [JsonProperty("CreateThumbnails")]
        public bool CreateThumbnails { get; set; }

        [JsonProperty("CreateHcPdf")]
        public bool CreateHcPdf { get; set; }

        [JsonProperty("RemoveBarcodes")]
        public bool RemoveBarcodes { get; set; }

        [JsonProperty("UploadSettings")]
        public TrainDataUploadSettings TrainDataUploadSettings { get; set; }

        /// <summary>
        /// Creates the upload settings up front, so a new instance always has that section.
        /// </summary>
        public TrainDataSettings()
        {
            TrainDataUploadSettings = new TrainDataUploadSettings();
        }
    }
}
