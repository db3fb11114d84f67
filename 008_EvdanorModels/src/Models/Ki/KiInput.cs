/*
 * Two JSON-mapped model types. KiInput is an abstract base that gives every instance a new Guid
 * when it is constructed. KiDownloadFile describes a downloadable file whose Name is any value
 * type. Its ParsedVersion turns the Version string into a System.Version, filling in a fourth
 * component when only three are given.
 */
using System;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
    public abstract class KiInput
    {
        public Guid Guid { get; private set; }

        protected KiInput()
        {
            Guid = Guid.NewGuid();
        }
    }

    public class KiDownloadFile<T> where T : struct
    {
        [JsonProperty("Name")] public T Name { get; set; }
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
        [JsonProperty("DownloadUrl")] public Uri DownloadUrl { get; set; }
        [JsonProperty("InstallAction")] public InstallAction InstallAction { get; set; }

        [JsonProperty("UnzipDir", NullValueHandling = NullValueHandling.Ignore)]
        public string UnzipDir { get; set; }
    }
}
