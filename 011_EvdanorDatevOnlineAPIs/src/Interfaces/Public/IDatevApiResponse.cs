/*
 * Public response shape; its StatusCode is an int and its ResponseForStatus is a
 * DatevResponseObject.
 */
#region Using directives

using System;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.Public.Response;

#endregion

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Public
{
    public interface IDatevApiResponse
    {
        public bool IsSuccessful { get; set; }
        public int StatusCode { get; set; }
        public string Status { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
        public string Content { get; set; }
        public Uri RequestUri { get; set; }

        /// <summary>
        /// Nullable, so it can stay unset when there is no typed result.
        /// </summary>
        public DatevResponseObject? ResponseForStatus { get; set; }
    }
}
