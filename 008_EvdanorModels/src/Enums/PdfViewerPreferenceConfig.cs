/*
 * Viewer preferences 1 to 6 with Unknown = 0; no [Flags], so one value holds one preference.
 */
namespace Evdanor.Models.Enums
{
    public enum PdfViewerPreferenceConfig
    {
        Unknown = 0,
        PdfViewerPreferenceHideToolbar = 1,
        PdfViewerPreferenceHideMenubar = 2,
        PdfViewerPreferenceHideWindowUi = 3,
        PdfViewerPreferenceFitWindow = 4,
        PdfViewerPreferenceCenterWindow = 5,
        PdfViewerPreferenceDisplayDocTitle = 6,
    }
}
