/*
 * Top-level Osiris settings: the settings and model versions, the model type, image and text
 * thresholds, fusion weights, batch size and page filters, plus nested OCR, separation and
 * training-data settings. The last two map to the JSON keys SeparationThreshold and TrainData,
 * which differ from the property names.
 */
using System;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.Osiris;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class OsirisSettings
    {
        [JsonProperty("SettingsVersion")]
        public Version? SettingsVersion { get; set; }

        [JsonProperty("OsirisModelVersions")]
        public OsirisModelVersions OsirisModelVersions { get; set; }

        [JsonProperty("KiModelType")]
        public KiModelType KiModelType { get; set; }

        [JsonProperty("ImageThreshold")]
        public float ImageThreshold { get; set; }

        [JsonProperty("TextThreshold")]
        public float TextThreshold { get; set; }

        [JsonProperty("FusionI")]
        public float FusionI { get; set; }

        [JsonProperty("FusionJ")]
        public float FusionJ { get; set; }

        [JsonProperty("BatchSize")]
        public int BatchSize { get; set; }

        [JsonProperty("IncludeBlankPages")]
        public bool IncludeBlankPages { get; set; }

        [JsonProperty("IncludeBackPages")]
        public bool IncludeBackPages { get; set; }

        [JsonProperty("OcrSettings")]
        public KiOcrSettings OcrSettings { get; set; }

        [JsonProperty("SeparationThreshold")]
        public SeparationThreshold SeparationThresholdSettings { get; set; }

        [JsonProperty("TrainData")]
        public TrainDataSettings TrainDataSettings { get; set; }

        /// <summary>
        /// Creates every nested settings object, so a fresh instance has no null sections. With
        /// Newtonsoft defaults, a missing key keeps these objects, but an explicit JSON null
        /// replaces them with null.
        /// </summary>
        public OsirisSettings()
        {
            OsirisModelVersions = new OsirisModelVersions();
            OcrSettings = new KiOcrSettings();
            SeparationThresholdSettings = new SeparationThreshold();
            TrainDataSettings = new TrainDataSettings();
        }
    }
}
