#pragma warning disable CS8618


namespace Evdanor.Datev.OnlineAPIs.Models.Public.MyTax
{
    /// <summary>
    /// Metadata for MyTax uploads. TaxYear and the category key must come from the same year
    /// listing.
    /// </summary>
    public interface IDocumentMetadata
    {
        public int TaxYear { get; set; }

        /// <summary>
        /// Key is related to MetaData.DocumentCategory.Key from list of GetDatevMyTaxesYearAsync
        /// </summary>
        public string CategoryMetadataKey { get; set; }
    }
}
