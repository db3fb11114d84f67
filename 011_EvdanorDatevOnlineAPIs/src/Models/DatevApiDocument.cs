/*
 * Describes a document from JSON: its id, document type, note and the list of attached files, each
 * mapped to DatevApiFile.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models;

internal class DatevApiDocument
{
    [JsonProperty("id")] public string Id { get; set; }
    [JsonProperty("files")] public List<DatevApiFile> Files { get; set; }
    [JsonProperty("document_type")] public string DocumentType { get; set; }
    [JsonProperty("note")] public string Note { get; set; }
}
