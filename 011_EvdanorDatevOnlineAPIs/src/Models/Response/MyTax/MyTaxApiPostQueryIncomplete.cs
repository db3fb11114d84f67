/*
 * Holds per-document states and a wait in seconds; DocumentsStatus starts null.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class MyTaxApiPostQueryIncomplete : ApiResponseObject
{
    public ApiDocumentsStatus DocumentsStatus { get; set; }
    public int RetryAfterSeconds { get; set; }
}
