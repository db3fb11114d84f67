/*
 * Collects the per-page results of image processing: page side, detected barcodes, output intent,
 * blank-page flag and value, rescan and rotation state, separation-page flag, OCR text and a
 * prediction result. Barcodes starts as an empty list, and DetectedBarcodes and
 * OsirisPredictResult start as new instances, so a fresh item has no null collections or result
 * objects.
 */
using GdPicture14;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Models.Ki;

namespace Evdanor.ImageProcessing.Models;

public class PictureItemInformation
{
    public PageSide PageSide { get; set; }
    public TwainPageSide TwainPageSide { get; set; }

    public List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> Barcodes { get; set; } = [];
    public GdPictureOutputIntent GdPictureOutputIntent { get; set; }
    public bool IsBlank { get; set; }
    public float BlankPageValue { get; set; }
    public bool IsRescanned { get; set; }
    public bool HasRotation { get; set; }
    public int Rotation { get; set; }
    public bool IsSeparationPage { get; set; }

    public string? OcrText { get; set; }

    public DetectedBarcodes? DetectedBarcodes { get; set; } = new DetectedBarcodes();

    public OsirisPredictResult? OsirisPredictResult { get; set; } = new OsirisPredictResult();

    /// <summary>
    /// Keeps the log line short by printing the barcode count and the OCR text length instead of
    /// their contents; either one is printed empty when it is null.
    /// </summary>
    public override string ToString()
    {
        return $"{nameof(PictureItemInformation)} - {nameof(PageSide)}: {PageSide}, {nameof(TwainPageSide)}: {TwainPageSide}, {nameof(GdPictureOutputIntent)}: {GdPictureOutputIntent}, {nameof(IsBlank)}: {IsBlank}, {nameof(BlankPageValue)}: {BlankPageValue}, {nameof(IsRescanned)}: {IsRescanned}, {nameof(HasRotation)}: {HasRotation}, {nameof(Rotation)}: {Rotation}, {nameof(IsSeparationPage)}: {IsSeparationPage}, {nameof(Barcodes)}: {Barcodes?.Count}, {nameof(OcrText)}: {OcrText?.Length} c";
    }
}
