/*
 * A standalone 404 body that holds only the request id.
 */
#nullable disable
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response
{
    internal class ApiResponse404
    {
        [JsonProperty("request_id")]
        public string RequestId { get; set; }
    }
}
