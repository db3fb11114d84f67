/*
 * Holds the DATEV enums. Some carry a snake_case JsonProperty name on each member, and
 * MyTaxDocumentStatus members also carry StringEnumConverter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evdanor.Datev.OnlineAPIs.Models.Enums
{
    /// <summary>
    /// Five document categories, each with a snake_case JsonProperty name.
    /// </summary>
    public enum Category
    {
        [JsonProperty("invoices_received")]
        InvoicesReceived,
        [JsonProperty("outgoing_invoices")]
        OutgoingInvoices,
        [JsonProperty("personnel_documents")]
        PersonnelDocuments,
        [JsonProperty("travel_expense_documents")]
        TravelExpenseDocuments,
        [JsonProperty("other_document")]
        OtherDocument
    }

    internal enum DebitCreditIdentifier
    {
        [JsonProperty("debit")]
        Debit,
        [JsonProperty("credit")]
        Credit
    }

    internal enum MyTaxDocumentStatus
    {
        [JsonProperty("in_progress")]
        [JsonConverter(typeof(StringEnumConverter))]
        InProgress,
        [JsonProperty("warning")]
        [JsonConverter(typeof(StringEnumConverter))]
        Warning,
        [JsonProperty("error")]
        [JsonConverter(typeof(StringEnumConverter))]
        Error
    }

    /// <summary>
    /// Names the eight upload types that PersonnelV100 maps to extensions and MIME types; an
    /// extension outside that table is rejected.
    /// </summary>
    public enum PostDocumentFileTypeName
    {
        Pdf,
        Tif,
        Jpg,
        Png,
        Txt,
        Csv,
        Docx,
        Xlsx
    }
}
