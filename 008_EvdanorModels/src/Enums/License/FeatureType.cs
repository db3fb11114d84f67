namespace Evdanor.Models.Enums.License
{
    /// <summary>
    /// Default is -1, so default(FeatureType) is Evdanor, not Default.
    /// </summary>
    public enum FeatureType
    {
        Evdanor = 0,
        FinancialStatement = 1,
        FolderSearch = 2,
        CardReader = 3,
        SAP=4,
        OSIRIS=5,
        RA=6,
        Default = -1
    }
}
