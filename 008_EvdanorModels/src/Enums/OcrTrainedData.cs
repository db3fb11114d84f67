namespace Evdanor.Models.Enums
{
    /// <summary>
    /// Evdanor is 0, so unset settings select it over the Tessdata sets.
    /// </summary>
    public enum OcrTrainedData
    {
        Evdanor = 0,
        Tessdata = 1,
        TessdataBest = 2,
        TessdataFast = 3,
        None = Evdanor,
        Normal = Tessdata,
        Best = TessdataBest,
    }
}
