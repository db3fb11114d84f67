/*
 * Captures an outgoing request for logging: resource, parameters with name, value and type as
 * strings, HTTP method and address.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Helper.Models
{
    public class RequestToLog
    {
        public string Resource { get; set; }

        public IEnumerable<LogRequestParameter> Parameters { get; set; }

        public string Method { get; set; }

        public string Uri { get; set; }

        /// <summary>
        /// Starts with an empty parameter list so code that enumerates Parameters does not meet
        /// null. The other constructor stores whatever it is given, including null.
        /// </summary>
        public RequestToLog()
        {
            Parameters = new List<LogRequestParameter>();
        }

        public RequestToLog(string resource, IEnumerable<LogRequestParameter> parameters, string method, string uri)
        {
            Resource = resource;
            Parameters = parameters;
            Method = method;
            Uri = uri;
        }
    }

    public class LogRequestParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
    }
}
