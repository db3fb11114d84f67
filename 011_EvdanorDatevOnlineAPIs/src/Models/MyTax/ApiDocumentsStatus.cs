/*
 * Models a batch of per-document processing states from JSON. Each entry keeps the raw status
 * string, optional error details, and StatusEnum, which parses the string case-insensitively.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.MyTax;

internal class ApiDocumentsStatus
{
    [JsonProperty("documents")]
    public List<ApiDocumentStatus> DocumentsStatus { get; set; }
}

internal class ApiDocumentStatus
{
    [JsonProperty("document_id")]
    public string DocumentId { get; set; }


    [JsonProperty("status")]
    public string Status { get; set; }

    public Enums.MyTaxDocumentStatus StatusEnum
    {
        get
        {
            // Null, empty or unknown text falls back to InProgress; numeric text such as "2" also
            // parses, to the value 2, even if no member has that value.
            if (!Enum.TryParse(Status, true, out Enums.MyTaxDocumentStatus myTaxDocumentStatusValue))
            {
                return Enums.MyTaxDocumentStatus.InProgress;
            }

            return myTaxDocumentStatusValue;
        }
    }

    [JsonProperty("error_details")]
    public ErrorDetails ErrorDetails { get; set; }
}
