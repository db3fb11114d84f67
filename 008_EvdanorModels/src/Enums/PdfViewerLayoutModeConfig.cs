/*
 * Config layout modes with Unknown = 0 and the modes at 1 to 6, so no value matches
 * PdfViewerLayoutMode by number.
 */
namespace Evdanor.Models.Enums
{
    public enum PdfViewerLayoutModeConfig
    {
        Unknown = 0,
        PdfViewerLayoutModeOneColumn = 1,
        PdfViewerLayoutModeSinglePage = 2,
        PdfViewerLayoutModeTwoColumnLeft = 3,
        PdfViewerLayoutModeTwoColumnRight = 4,
        PdfViewerLayoutModeTwoPageLeft = 5,
        PdfViewerLayoutModeTwoPageRight = 6,
    }
}
