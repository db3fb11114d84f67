/*
 * JSON layout of the Osiris setup: downloadable dependencies, model groups split into default and
 * customer entries, and settings. OsirisDownloadFile has the same shape as KiDownloadFile, but its
 * Name is typed as OsirisService, and it uses the same version normalization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public class OsirisSetup
    {
        [JsonProperty("OsirisDependencies")] public IEnumerable<OsirisDownloadFile> OsirisDependencies { get; set; }

        [JsonProperty("OsirisModels")] public IEnumerable<OsirisModels> OsirisModels { get; set; }

        [JsonProperty("OsirisSettings")] public OsirisSettings OsirisSettings { get; set; }

        /// <summary>
        /// OsirisSettings is created up front, so it is non-null when the JSON has no such key. The
        /// two enumerables stay null in that case.
        /// </summary>
        public OsirisSetup() =>
            OsirisSettings = new OsirisSettings();
    }

    public class OsirisDownloadFile
    {
        [JsonProperty("Name")] public OsirisService Name { get; set; }
        [JsonProperty("FileVersion")] public string FileVersion { get; set; }
        [JsonProperty("Version")] public string Version { get; set; }

        [JsonIgnore]
        public System.Version ParsedVersion
        {
            get
            {
                var result = !string.IsNullOrEmpty(Version)
                    ? System.Version.Parse(Version)
                    : new System.Version("0.0.0.0");

                if (result?.Revision == -1)
                {
                    result = System.Version.Parse($"{result}.0");
                }

                return result;
            }
        } //Returns Version

        [JsonProperty("CRC")] public string Crc { get; set; }
        [JsonProperty("DownloadUrl")] public System.Uri DownloadUrl { get; set; }
        [JsonProperty("InstallAction")] public InstallAction InstallAction { get; set; }

        /// <summary>
        /// When UnzipDir is null, it is omitted from serialized JSON.
        /// </summary>
        [JsonProperty("UnzipDir", NullValueHandling = NullValueHandling.Ignore)]
        public string UnzipDir { get; set; }
    }

    public class OsirisModels
    {
        [JsonProperty("Default")] public IEnumerable<ModelData> Default { get; set; }
        [JsonProperty("Customers")] public IEnumerable<ModelData> Customers { get; set; }
    }
}
