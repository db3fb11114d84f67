/*
 * Maps one document type from JSON, with its name, category and debit/credit identifier, all kept
 * as strings.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments
{
    internal class DatevApiDocumentType
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("debit_credit_identifier")]
        public string DebitCreditIdentifier { get; set; }
    }
}
