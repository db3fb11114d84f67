/*
 * Defines one class per HTTP error status in the second client API version. Statuses 400, 401 and
 * 404 add nothing to the base body. Statuses 403, 405, 406, 500 and 503 inherit
 * AffectedElementsResponse, whose JSON holds type, title, detail, request id, status and a list of
 * named elements with reasons.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V2;

internal class ApiResponse400 : ApiResponseObject
{
}

internal class ApiResponse401 : ApiResponseObject
{
}

internal class ApiResponse403 : AffectedElementsResponse
{
}

internal class ApiResponse404 : ApiResponseObject
{
}

internal class ApiResponse405 : AffectedElementsResponse
{
}

internal class ApiResponse406 : AffectedElementsResponse
{
}

internal class ApiResponse500 : AffectedElementsResponse
{
}

internal class ApiResponse503 : AffectedElementsResponse
{
}


internal class AffectedElementsResponse : ApiResponseObject
{
    [JsonProperty("type")]
    public string? Type { get; set; }

    [JsonProperty("title")]
    public string? Title { get; set; }


    [JsonProperty("detail")]
    public string? Detail { get; set; }


    [JsonProperty("affected_elements")]
    public List<AffectedElement>? AffectedElements { get; set; }


    [JsonProperty("request_id")]
    public string? RequestId { get; set; }


    /// <summary>
    /// Read as text here, unlike the int status field in the tax API error models.
    /// </summary>
    [JsonProperty("status")]
    public string? Status { get; set; }
}

internal class AffectedElement
{
    [JsonProperty("name")]
    public string? Name { get; set; }


    [JsonProperty("reason")]
    public string? Reason { get; set; }
}
