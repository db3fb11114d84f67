using System;
using System.Net;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models;

/// <summary>
/// Result of one desktop API request: the HTTP outcome and, in ResponseForStatus, the model read for its status.
/// </summary>
internal class DatevApiResponse : IDatevApiResponse
{
    public bool IsSuccessful { get; set; }
    public HttpStatusCode StatusCode { get; set; }
    public string Status { get; set; }
    public string StatusDescription { get; set; }
    public string Message { get; set; }
    public string ErrorMessage { get; set; }
    public string Content { get; set; }
    public Uri RequestUri { get; set; }
    public int? TotalItems { get; set; }
    public ApiResponseObject ResponseForStatus { get; set; }

    public override string ToString()
    {
        return $"DatevApiResponse - StatusCode: {(int)StatusCode} {StatusCode}, IsSuccessful: {IsSuccessful}, ErrorMessage: '{ErrorMessage}', Content: '{Content}'";
    }
}
