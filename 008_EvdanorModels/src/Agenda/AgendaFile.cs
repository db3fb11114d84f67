/*
 * JSON shape of one file entry, mapping the keys file, trackingId, index and status onto fields,
 * with status as a nested object.
 */
using Newtonsoft.Json;

namespace Evdanor.Models.Agenda
{
    public class AgendaFile
    {
        [JsonProperty("file")]
        public string File;

        [JsonProperty("trackingId")]
        public string TrackingId;

        [JsonProperty("index")]
        public int Index;

        [JsonProperty("status")]
        public AgendaFileStatus Status;
    }
}
