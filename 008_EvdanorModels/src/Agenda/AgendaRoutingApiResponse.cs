/*
 * Models the routing reply: the "Belegverwaltung Online" object maps string keys to
 * AgendaKanzleiJson entries.
 */
#nullable enable

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Evdanor.Models.Agenda
{
    public class AgendaRoutingApiResponse
    {
        [JsonProperty("Belegverwaltung Online")]
        public Dictionary<string, AgendaKanzleiJson>? AgendaKanzleis;
    }

    public class AgendaKanzleiJson
    {
        /// <summary>
        /// With no other members here, every JSON property of an entry lands in this dictionary as
        /// a raw JToken.
        /// </summary>
        [JsonExtensionData]
        public Dictionary<string, JToken>? AgendaClients { get; set; }
    }
}
