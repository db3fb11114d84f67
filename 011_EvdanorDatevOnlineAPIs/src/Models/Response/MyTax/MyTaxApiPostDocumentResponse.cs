/*
 * Holds the posted document ids, initialised empty, and a retry wait in seconds that stays 0
 * unless set.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;

internal class MyTaxApiPostDocumentResponse : ApiResponseObject
{
    public ApiDocumentIds DocumentIds { get; set; }
    public int RetryAfterSeconds { get; set; }

    public MyTaxApiPostDocumentResponse()
    {
        DocumentIds = new ApiDocumentIds();
    }
}
