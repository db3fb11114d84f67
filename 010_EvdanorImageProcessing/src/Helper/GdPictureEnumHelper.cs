using GdPicture14;
using Evdanor.Models.Enums;

namespace Evdanor.ImageProcessing.Helper;

/// <summary>
/// Bridges Evdanor enums to GdPicture14 enums by member name, not by numeric value.
/// </summary>
public static class GdPictureEnumHelper
{
    /// <summary>
    /// Baut Brücke von EnumA zu EnumB(GdPicture14)
    /// </summary>
    /// <typeparam name="TIn">Enum which you want to parse</typeparam>
    /// <typeparam name="TOut">GdPicture14 Output Type</typeparam>
    /// <param name="enumIn">cast from enum to string</param>
    /// <param name="defaultEnum">default value if the cast doesn't work</param>
    /// <returns></returns>
    public static TOut TryConvertEnum<TIn, TOut>(TIn enumIn, TOut defaultEnum)
        where TOut : struct
    {
        // A value of TIn with no name prints as a number. TryParse accepts that number as a TOut
        // value even if TOut does not define it, so the default is not used.
        if (!Enum.TryParse(enumIn.ToString(), ignoreCase: true, out TOut enumOut))
        {
            enumOut = defaultEnum;
        }
        
        return enumOut;
    }

    /// <summary>
    /// Matches only when both enums use the same member name, ignoring case.
    /// </summary>
    public static OCRMode ConvertOcrMode(OcrMode ocrMode, OCRMode defaultOcrMode = default)
    {
        if (!Enum.TryParse(ocrMode.ToString(), ignoreCase: true, out OCRMode ocrModeOut))
        {
            ocrModeOut = defaultOcrMode;
        }

        return ocrModeOut;
    }

    /// <summary>
    /// Same name-based mapping. A config name with no TiffCompression twin gives the default.
    /// </summary>
    public static TiffCompression ConvertTiffCompression(TiffCompressionConfig tiffCompressionConfig, TiffCompression defaultTiffCompression)
    {
        if (!Enum.TryParse(tiffCompressionConfig.ToString(), ignoreCase: true, out TiffCompression tiffCompression))
        {
            tiffCompression = defaultTiffCompression;
        }

        return tiffCompression;
    }

    /// <summary>
    /// A language with no same-named OCRLanguage member falls back to the default.
    /// </summary>
    public static OCRLanguage ConvertOcrLanguage(OcrLanguage ocrLanguage, OCRLanguage defaultOcrLanguage = default)
    {
        if (!Enum.TryParse(ocrLanguage.ToString(), ignoreCase: true, out OCRLanguage ocrLanguageOut))
        {
            ocrLanguageOut = defaultOcrLanguage;
        }

        return ocrLanguageOut;
    }
}
