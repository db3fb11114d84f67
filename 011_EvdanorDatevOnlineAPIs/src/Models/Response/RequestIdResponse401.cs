/*
 * A standalone 401 body holding just a request id, with nullable warnings off.
 */
#nullable disable
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response
{
    internal class RequestIdResponse401
    {
        [JsonProperty("request_id")]
        public string RequestId { get; set; }
    }
}
