/*
 * Error bodies for the tax API. The 400 class maps a problem-style body with type, title, int
 * status, detail, instance and request id. The 403, 406 and 500 classes inherit that shape
 * unchanged, while 401 carries only an error code and a request id.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class ApiResponse400 : ApiResponseObject
{
    [JsonProperty("type")] public string Type { get; set; }
    [JsonProperty("title")] public string Title { get; set; }
    [JsonProperty("status")] public int Status { get; set; }
    [JsonProperty("detail")] public string Detail { get; set; }
    [JsonProperty("instance")] public string Instance { get; set; }
    [JsonProperty("request_id")] public string RequestId { get; set; }
}

internal class ApiResponse401 : ApiResponseObject
{
    [JsonProperty("error")] public string Error { get; set; }
    [JsonProperty("request_id")] public string RequestId { get; set; }
}

internal class ApiResponse403 : ApiResponse400
{
}

internal class ApiResponse406 : ApiResponse400
{
}

internal class ApiResponse500 : ApiResponse400
{
}
