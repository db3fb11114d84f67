/*
 * Carries the ids of posted documents, starting from an empty list so the property is non-null.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class MyTaxPostDocumentResponse : DatevResponseObject
{
    public List<string> DocumentIds { get; set; }

    public MyTaxPostDocumentResponse()
    {
        DocumentIds = new List<string>();
    }
}
