/*
 * Pairs one HTTP status code with a ResponseDelegate. The parameterless constructor leaves the
 * code at its default value of 0 and the delegate null.
 */
using System.Net;

namespace Evdanor.Helper.Models
{
    public class ResponseDelegateForStatus
    {
        public HttpStatusCode HttpStatusCode { get; set; }
        public ResponseDelegate ResponseDelegate { get; set; }

        public ResponseDelegateForStatus()
        {
            
        }
        public ResponseDelegateForStatus(HttpStatusCode httpStatusCode, ResponseDelegate responseDelegate)
        {
            this.HttpStatusCode = httpStatusCode;
            this.ResponseDelegate = responseDelegate;
        }
    }
        
}
