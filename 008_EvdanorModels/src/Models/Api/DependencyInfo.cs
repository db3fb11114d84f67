/*
 * Describes one downloadable dependency: its name, file and product versions, a checksum string
 * and a download URL. Each property uses the same camel-case key in both JSON libraries.
 */
using System;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Api
{
    [Serializable]
    public class DependencyInfo
    {
        [JsonProperty]
        [JsonPropertyName("name")]
        public string? Name { get; set; }
        
        [JsonProperty]
        [JsonPropertyName("fileVersion")]
        public Version FileVersion { get; set; }

        [JsonProperty]
        [JsonPropertyName("version")]
        public Version Version { get; set; }

        [JsonProperty]
        [JsonPropertyName("crc")]
        public string? Crc { get; set; }

        [JsonProperty]
        [JsonPropertyName("downloadUrl")]
        public string? DownloadUrl { get; set; }

        public DependencyInfo()
        {
            Name = string.Empty;
            FileVersion = new Version("0.0.0.0");
            Version = new Version("0.0.0.0");
            Crc = string.Empty;
            DownloadUrl = string.Empty;
        }

        public override string ToString()
        {
            return $"DependencyInfo - Name: '{Name}', FileVersion: '{FileVersion}', Version: '{Version}', Crc: '{Crc}', DownloadUrl: '{DownloadUrl}'";
        }
    }
}
