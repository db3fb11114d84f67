/*
 * Combines the states of several documents with a wait time in seconds; DocumentsStatus starts as
 * an empty container rather than null.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class MyTaxPostQueryIncompleteResponse : DatevResponseObject
{
    public DocumentsStatus DocumentsStatus { get; set; }
    public int RetryAfterSeconds { get; set; }

    public MyTaxPostQueryIncompleteResponse()
    {
        DocumentsStatus = new DocumentsStatus();
    }
}
