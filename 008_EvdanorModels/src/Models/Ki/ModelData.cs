/*
 * Describes one model: its name, hardware id, version string, download URI, model and prediction
 * types, default flag, thresholds, fusion weights and unzip directory. Each of these is mapped for
 * JSON, and some are skipped for XML.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Evdanor.Models.Interfaces;

namespace Evdanor.Models.Models.Ki
{
    public class ModelData
    {
        [JsonProperty("Name")]
        public string? Name { get; set; }
        
        [JsonProperty("HardwareId")]
        public string? HardwareId { get; set; }
        
        [JsonProperty("ModelVersion")]
        public string? ModelVersion { get; set; }

        [JsonIgnore]
        public Version ParsedModelVersion
        {
            get
            {
                if (ModelVersion == null)
                {
                    return new Version();
                }
                Version parsedVersion = Version.Parse(ModelVersion);
                if (parsedVersion.Revision == -1)
                {
                    parsedVersion = Version.Parse(ModelVersion + ".0");
                }
                return parsedVersion;
            }
        }
        
        [XmlIgnore]
        [JsonProperty("DownloadUri")]
        public Uri? DownloadUri { get; set; }
        
        [JsonProperty("ModelType")]
        public ModelType ModelType { get; set; }
        
        [XmlIgnore]
        [JsonProperty("PredictType")]
        public PredictType PredictType { get; set; }
        
        [JsonProperty("IsDefault")]
        public bool IsDefault { get; set; }

        /// <summary>
        /// Threshold is read from JSON and skipped in XML, while ModelThreshold is the reverse: it
        /// is skipped in JSON and kept in XML.
        /// </summary>
        [XmlIgnore]
        [JsonProperty("Threshold")]
        public float? Threshold { get; set; }
        
        [JsonIgnore]
        public float ModelThreshold { get; set; }
        
        [XmlIgnore] 
        [JsonProperty("FusionI")]
        public float? FusionI { get; set; }
        
        [XmlIgnore] 
        [JsonProperty("FusionJ")]
        public float? FusionJ { get; set; }
        
        [JsonProperty("UnzipDir")]
        public string? UnzipDir { get; set; }
        
        /// <summary>
        /// The parameterless constructor is for serializers; the other constructor sets only the
        /// version and the type.
        /// </summary>
        public ModelData() {}
        public ModelData(string? modelVersion, ModelType modelType)
        {
            ModelVersion = modelVersion;
            ModelType = modelType;
        }
    }
}
