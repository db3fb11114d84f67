/*
 * Holds the outcome of one HTTP call as plain settable properties: status code and texts, error
 * text, raw body, request address and an optional object tied to the status. ToString turns it
 * into a single log line.
 */
using System;
using System.Net;
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Models
{
    public class ApiResponse : IApiResponse
    {
        public bool IsSuccessful { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string? Status { get; set; }
        public string? StatusDescription { get; set; }
        public string? Message { get; set; }
        public string? ErrorMessage { get; set; }
        public string? Content { get; set; }
        public Uri? RequestUri { get; set; }
        public ApiResponseObject? ResponseForStatus { get; set; }

        public override string ToString()
        {
            // Prints only the body's length, not the body itself, so large responses still give a
            // short line; a null Content leaves that slot blank.
            return $"ApiResponse - IsSuccessful: {IsSuccessful}, " +
                   $"HttpStatusCode: {StatusCode}, " +
                   $"Status: {Status}, " +
                   $"StatusDescription: {StatusDescription}, " +
                   $"Message: {Message}, " +
                   $"ErrorMessage: {ErrorMessage}, " +
                   $"Content: {Content?.Length} Zeichen, " +
                   $"RequestUri: {RequestUri}";
        }
    }
}
