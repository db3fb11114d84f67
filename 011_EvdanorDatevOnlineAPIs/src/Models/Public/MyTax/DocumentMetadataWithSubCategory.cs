/*
 * Has the same fields as DocumentMetadata plus an optional sub-category id, and implements
 * IDocumentMetadata directly rather than by inheritance.
 */
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.MyTax;

public class DocumentMetaDataWithSubCategory : IDocumentMetadata
{
    public int TaxYear { get; set; }

    public string? CategoryMetadataKey { get; set; }

    public string? SubCategoryId { get; set; }
}
