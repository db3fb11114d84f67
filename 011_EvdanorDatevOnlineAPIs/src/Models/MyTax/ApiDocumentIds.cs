/*
 * Holds the document_ids array; the constructor starts an empty list, so the list is non-null
 * unless the JSON sets it to null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiDocumentIds
{
    [JsonProperty("document_ids")]
    public List<string> DocumentIds { get; set; }

    public ApiDocumentIds() 
    {
        DocumentIds = new List<string>();
    }
}
