/*
 * Viewer page modes 0 to 5 with UseNone aliasing 0; PdfViewerPageModeConfig numbers the same names
 * differently.
 */
namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfViewerPageMode
    {
        PdfViewerPageModeUseNone = 0,
        PdfViewerPageModeUseOutlines = 1,
        PdfViewerPageModeUseThumbs = 2,
        PdfViewerPageModeFullScreen = 3,
        PdfViewerPageModeUseOC = 4,
        PdfViewerPageModeUseAttachments = 5,
        UseNone = PdfViewerPageModeUseNone,
    }
}
