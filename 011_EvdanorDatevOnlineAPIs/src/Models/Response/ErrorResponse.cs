/*
 * Public minimal error body: an error code and a request id read from snake_case JSON keys.
 */
#nullable disable
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response
{
    public class ErrorResponse
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("request_id")]
        public string RequestId { get; set; }
    }
}
