using GdPicture14;

namespace Evdanor.ImageProcessing.Models;

/// <summary>
/// Settings for the GdPicture PDF reducer. Every property is nullable, and the initialisers only
/// give the values a new instance starts with.
/// </summary>
public class PdfReducerConfiguration
{
    public string? Author { get; set; } = "evdanor.";
    public string? Producer { get; set; } = "evdanor.";

    public string? ProducerName { get; set; } = "Example Software GmbH";
    public string? Title { get; set; } = "";

    // General
    public PDFReducerPDFVersion? OutputFormat { get; set; } = default(PDFReducerPDFVersion);
    public bool? EnableMrc { get; set; } = true;
    /// <summary>
    /// Resolution in dpi for MRC downscaling, as the next line's own note says; it has no role when
    /// EnableMrc is false.
    /// </summary>
    public int? DownscaleResolutionMrc { get; set; } = 200; // nur wenn EnableMrc = true (dpi)
    public bool? PreserveSmoothing { get; set; } = false;
    public bool? EnableCharRepair { get; set; } = true;

    // Image Optimization
    public bool? RecompressImages { get; set; } = true;
    public PDFReducerImageQuality? ImageQuality { get; set; } = (PDFReducerImageQuality)(-1);
    public bool? EnableColorDetection { get; set; } = true;
    public bool? EnableJpeg2000 { get; set; } = true;

    public bool? EnableJbig2 { get; set; } = true; // Half size; this image codec is not coming natively in PDF 1.3 or Acrobat 4 and does not work on old Windows OS (e.g.: Windows 95 98 and ME).

    public float? Jbig2PmsThreshold { get; set; } = 0.65F; // Between 0.00f and 3.0f, 0.65F is the average value. Higher values increase compression but can introduce text degradations.

    public bool? DownscaleImages { get; set; } = true; // set true and use DownscaleResolution to downscale image above a given resolution (property DownscaleResolution)
    public int? DownscaleResolution { get; set; } = 200; // Dpi: set true and use DownscaleResolution to downscale image above a given resolution.

    // Cleanup
    public bool? RemoveAnnotations { get; set; } = true;
    /// <summary>
    /// Blank pages are dropped by default, so output can have fewer pages than the scan.
    /// </summary>
    public bool? RemoveBlankPages { get; set; } = true;
    public bool? RemoveBookmarks { get; set; } = true;
    public bool? RemoveEmbeddedFiles { get; set; } = true;
    public bool? RemoveFormFields { get; set; } = true;
    public bool? RemoveHyperlinks { get; set; } = true;

    public bool? RemoveJavaScript { get; set; } = true;
    /// <summary>
    /// Metadata removal is on by default even though Author, Producer and ProducerName have values.
    /// </summary>
    public bool? RemoveMetadata { get; set; } = true;
    public bool? RemovePageThumbnails { get; set; } = true;
    public bool? RemovePagePieceInfo { get; set; } = true;

    // Document
    public bool? PackFonts { get; set; } = true;
    /// <summary>
    /// Both packing steps are on by default.
    /// </summary>
    public bool? PackDocument { get; set; } = true;
}
