using System;
using System.Net;
using Evdanor.Helper.Models;

namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Result of an API call as the DATEV request classes hand it on; a response handler may set
    /// ResponseForStatus.
    /// </summary>
    public interface IApiResponse
    {
        bool IsSuccessful { get; set; }
        HttpStatusCode StatusCode { get; set; }
        string? Status { get; set; }
        string? Message { get; set; }
        string? ErrorMessage { get; set; }
        string? Content { get; set; }
        Uri? RequestUri { get; set; }
        ApiResponseObject? ResponseForStatus { get; set; }
    }
}
