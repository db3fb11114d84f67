/*
 * Response shape returned by the internal API interfaces.
 */
#pragma warning disable CS8618
using System;
using System.Net;
using Evdanor.Datev.OnlineAPIs.Models;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IDatevApiResponse
    {
        public bool IsSuccessful { get; set; }
        /// <summary>
        /// Typed as HttpStatusCode here, while the public IDatevApiResponse uses int.
        /// </summary>
        public HttpStatusCode StatusCode { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public string Content { get; set; }
        public Uri RequestUri { get; set; }

        public ApiResponseObject? ResponseForStatus { get; set; }
        /// <summary>
        /// Nullable, so it can stay unset when a response reports no item total.
        /// </summary>
        public int? TotalItems { get; set; }
    }
}
