/*
 * Holds a response body as an optional string for the response types that derive from it.
 */
namespace Evdanor.Datev.OnlineAPIs.Models;

internal class ApiResponseObject
{
    public string? Content { get; set; }
}
