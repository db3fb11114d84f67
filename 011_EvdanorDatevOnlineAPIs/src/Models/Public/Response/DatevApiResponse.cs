/*
 * Public counterpart of the internal response type: the status code is a plain int and most fields
 * may be null. ResponseForStatus holds a DatevResponseObject subtype, such as the post or error
 * responses.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using System.Text.Json.Serialization;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class DatevApiResponse: IDatevApiResponse
{
    public bool IsSuccessful { get; set; }
    public int StatusCode { get; set; }
    public string? Status { get; set; }
    public string? Message { get; set; }
    public string? ErrorMessage { get; set; }
    public string? Content { get; set; }
    public System.Uri? RequestUri { get; set; }
    public DatevResponseObject ResponseForStatus { get; set; }
}
