/*
 * Public document metadata: a tax year and an optional category key.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.MyTax;

public class DocumentMetadata : IDocumentMetadata
{
    public int TaxYear { get; set; }

    public string? CategoryMetadataKey { get; set; }
}
