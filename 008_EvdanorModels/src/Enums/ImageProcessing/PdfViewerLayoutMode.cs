/*
 * Viewer page layouts 0 to 5 with Default aliasing SinglePage; PdfViewerLayoutModeConfig numbers
 * the same names differently.
 */
namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfViewerLayoutMode
    {
        PdfViewerLayoutModeSinglePage = 0,
        PdfViewerLayoutModeOneColumn = 1,
        PdfViewerLayoutModeTwoColumnLeft = 2,
        PdfViewerLayoutModeTwoColumnRight = 3,
        PdfViewerLayoutModeTwoPageLeft = 4,
        PdfViewerLayoutModeTwoPageRight = 5,
        Default = PdfViewerLayoutModeSinglePage,
    }
}
