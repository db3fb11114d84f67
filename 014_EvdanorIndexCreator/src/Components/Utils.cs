/*
 * Holds two static helpers. One shrinks a font size until a text fits a width, measuring the text
 * in a temporary GdPicture PDF. The other reads an enum member's DescriptionAttribute text.
 */
using System;
using System.ComponentModel;
using GdPicture14;

namespace Evdanor.IndexCreator.Components;

public static class Utils
{
    private const PdfConformance PDF_CONFORMANCE = (PdfConformance)19;
    private const PdfMeasurementUnit PDF_MEASUREMENT_UNIT = (PdfMeasurementUnit)1;

    /// <summary>
    /// Lowers the size by one at a time until the measured width is at most maxWidth. For example,
    /// with start 12, maxWidth 100, width 110 at size 12 and 98 at size 11, the result is size 11
    /// with width 98. Text that fits at the start keeps textSize.
    /// </summary>
    public static void FitTextSize(
        string text,
        int textSize,
        int maxWidth,
        out int fittedTextSize,
        out float calculatedWidth)
    {
        // The PDF serves only as a surface for measuring and is disposed when the method returns.
        using var gdPicturePdf = new GdPicturePDF();
        gdPicturePdf.NewPDF(PDF_CONFORMANCE);
        gdPicturePdf.NewPage((PdfPageSizes)9);
        gdPicturePdf.SetOrigin((PdfOrigin)1);
        gdPicturePdf.SetMeasurementUnit(PDF_MEASUREMENT_UNIT);

        var fontId = gdPicturePdf.AddStandardFont((PdfStandardFont)11);
        calculatedWidth = gdPicturePdf.GetTextWidth(fontId, textSize, text);
        fittedTextSize = textSize;

        while (calculatedWidth > maxWidth)
        {
            fittedTextSize -= 1;
            calculatedWidth = gdPicturePdf.GetTextWidth(fontId, fittedTextSize, text);
        }

        if (fittedTextSize != textSize)
        {
            calculatedWidth = gdPicturePdf.GetTextWidth(fontId, fittedTextSize, text);
        }
    }
    
    /// <summary>
    /// Returns null when the value has no named member, as with an undefined cast or a combined
    /// flags value. It also returns null when the member carries no DescriptionAttribute.
    /// </summary>
    public static string? GetDescription(Enum value)
    {
        var type = value.GetType();
        var name = Enum.GetName(type, value);
        if (name == null)
        {
            return null;
        }

        var field = type.GetField(name);
        if (field == null)
        {
            return null;
        }

        return Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute
            ? attribute.Description
            : null;
    }
}
