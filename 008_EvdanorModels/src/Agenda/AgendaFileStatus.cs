/*
 * Nested status of an AgendaFile, read from the JSON keys code and message.
 */
#nullable disable

using Newtonsoft.Json;

namespace Evdanor.Models.Agenda
{
    public class AgendaFileStatus
    {
        [JsonProperty("code")]
        public int Code;

        [JsonProperty("message")]
        public string Message;
    }
}
