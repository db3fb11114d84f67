/*
 * Advanced PDF image compression modes; only values 0 to 2 carry German Description labels.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfAdvancedImageCompression
    {
        [Description("Keine")]
        PdfAdvancedImageCompressionNone = 0,
        [Description("Farberkennung")]
        PdfAdvancedImageCompressionColorDetection = 1,
        [Description("MRC")]
        PdfAdvancedImageCompressionMRC = 2,
        /// <summary>
        /// Off aliases 0, while JPEG2000 and Jbig2 add new values 3 and 4.
        /// </summary>
        Off = PdfAdvancedImageCompressionNone,
        JPEG2000 = 3,
        Jbig2 = 4,
    }
}
