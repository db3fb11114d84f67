/*
 * Internal result of one API call: success flag, HTTP status code and text, messages, raw content,
 * request URI, optional item total and a typed body.
 */
using System;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using System.Net;

namespace Evdanor.Datev.OnlineAPIs.Models;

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
    /// <summary>
    /// Typed as the ApiResponseObject base so one property can hold whichever status-specific
    /// subtype was parsed.
    /// </summary>
    public ApiResponseObject ResponseForStatus { get; set; }
}
