/*
 * Maps a problem-style error body: type, title, numeric status, detail, instance and request id.
 * ApiDocumentStatus carries one of these for each document.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ErrorDetails
{
    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("title")]
    public string Title { get; set; }

    [JsonProperty("status")]
    public int Status { get; set; }

    [JsonProperty("detail")]
    public string Detail { get; set; }

    [JsonProperty("instance")]
    public string Instance { get; set; }

    [JsonProperty("request_id")]
    public string RequestId { get; set; }
}
