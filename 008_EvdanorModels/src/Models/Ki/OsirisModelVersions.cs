/*
 * Lists the versions of the image, text, image-text and fusion models. Each is nullable, so a key
 * missing from the JSON leaves null.
 */
using System;
using Newtonsoft.Json;

namespace Evdanor.Models.Models.Ki
{
	public class OsirisModelVersions
	{
        [JsonProperty("ImageModelVersion")]
        public Version? ImageModelVersion { get; set; }

        [JsonProperty("TextModelVersion")]
        public Version? TextModelVersion { get; set; }

        [JsonProperty("ImageTextModelVersion")]
        public Version? ImageTextModelVersion { get; set; }

        [JsonProperty("FusionModelVersion")]
        public Version? FusionModelVersion { get; set; }
    }
}
