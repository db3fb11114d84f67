/*
 * One document's state as an enum, with ErrorDetails created empty up front rather than left null.
 */
using Evdanor.Datev.OnlineAPIs.Models.Enums;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class DocumentStatus
{
    public string? DocumentId { get; set; }
    public MyTaxDocumentStatus Status { get; set; }
    public ErrorDetails ErrorDetails { get; set; } = new ErrorDetails();
}
