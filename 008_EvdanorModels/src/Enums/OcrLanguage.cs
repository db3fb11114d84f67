namespace Evdanor.Models.Enums
{
    /// <summary>
    /// OCR languages; the image processing maps each to the OCR engine's language of the same name.
    /// </summary>
    public enum OcrLanguage
    {
        LatinLettersAndNumbers = 0,
        German = 1
    }
}
