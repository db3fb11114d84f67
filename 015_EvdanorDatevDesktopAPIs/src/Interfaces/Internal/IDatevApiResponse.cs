/*
 * Common result shape returned by the request methods. It carries the success flag, HTTP status,
 * messages, raw content, request URI and an optional item count, plus ResponseForStatus, which the
 * HandleResponse callbacks fill with a typed model.
 */
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Helper.Models;
using System;
using System.Net;

namespace Evdanor.Datev.DesktopAPIs.Interfaces.Internal;

internal interface IDatevApiResponse
{
    bool IsSuccessful { get; set; }
    HttpStatusCode StatusCode { get; set; }
    string Status { get; set; }
    string Message { get; set; }
    string ErrorMessage { get; set; }
    string Content { get; set; }
    Uri? RequestUri { get; set; }
    int? TotalItems { get; set; }
    ApiResponseObject ResponseForStatus { get; set; }
}
