/*
 * A standalone 403 error body, derived from no response base, mapping error, request id,
 * description and URI. Nullable warnings are switched off for this file.
 */
#nullable disable
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response
{
    internal class ApiResponse403
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("request_id")]
        public string RequestId { get; set; }

        [JsonProperty("error_description")]
        public string ErrorDescription { get; set; }

        [JsonProperty("error_uri")]
        public string ErrorUri { get; set; }
    }
}
