/*
 * Config-side compression choice; its numbers differ from PdfAdvancedImageCompression, with MRC at
 * 0 here.
 */
namespace Evdanor.Models.Enums
{
    public enum PdfCompressionConfig
    {
        PdfAdvancedImageCompressionMRC = 0,
        PdfAdvancedImageCompressionColorDetection = 1,
        PdfAdvancedImageCompressionNone = 2,
        Image = 3,
    }
}
