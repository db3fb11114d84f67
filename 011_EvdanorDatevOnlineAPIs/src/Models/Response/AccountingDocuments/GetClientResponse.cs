/*
 * Success body holding one nullable client from the accounting documents API.
 */
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments.V200;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments
{
    internal class GetClientResponse : ApiResponseObject
    {
        public AccoutingDocumentsV200Client? ApiClient { get; set; }
    }
}
