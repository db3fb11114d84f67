namespace Evdanor.ImageProcessing;

/// <summary>
/// Dictionary settings DocumentGenerator hands to a GdPicture OCR call: the language name, the
/// folder of the trained data, the allowed characters and the resolution the page is read at.
/// </summary>
public class GdPictureOcrDictionary
{
    public string DictionaryLanguage { get; set; }
    public string DictionaryPath { get; set; }
    public string CharWhiteList { get; set; }
    public float Dpi { get; set; }
}
