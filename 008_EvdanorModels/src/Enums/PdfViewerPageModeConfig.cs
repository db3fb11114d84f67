/*
 * Config page modes, Unknown = 0 and then 1 to 6 in alphabetical order, unlike PdfViewerPageMode's
 * numbering.
 */
namespace Evdanor.Models.Enums
{
    public enum PdfViewerPageModeConfig
    {
        Unknown = 0,
        PdfViewerPageModeFullScreen = 1,
        PdfViewerPageModeUseAttachments = 2,
        PdfViewerPageModeUseNone = 3,
        PdfViewerPageModeUseOC = 4,
        PdfViewerPageModeUseOutlines = 5,
        PdfViewerPageModeUseThumbs = 6,
    }
}
