/*
 * Captures a received response for logging: status, body, RestSharp header parameters, response
 * address and error text. The constructor starts Headers as an empty list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using RestSharp;

namespace Evdanor.Helper.Models
{
    public class ResponseToLog
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }

        public IList<HeaderParameter> Headers { get; set; }

        public Uri ResponseUri { get; set; }

        public string ErrorMessage { get; set; }

        public ResponseToLog()
        {
            Headers = new List<HeaderParameter>();
        }
    }
}
