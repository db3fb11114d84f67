/*
 * PDF compression codecs from Unknown = -1 to JPEG2000 = 5, each labelled through its Description.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfCompression
    {
        [Description("Unbekannt")]
        PdfCompressionUnknown = -1,
        [Description("Keine")]
        PdfCompressionNone = 0,
        [Description("Flate")]
        PdfCompressionFlate = 1,
        [Description("CCITT4")]
        PdfCompressionCCITT4 = 2,
        [Description("JPEG")]
        PdfCompressionJPEG = 3,
        [Description("JBIG2")]
        PdfCompressionJBIG2 = 4,
        [Description("JPEG2000")]
        PdfCompressionJPEG2000 = 5,
        /// <summary>
        /// PdfG4 and PdfJpegHigh are aliases of CCITT4 (2) and JPEG (3) and add no codec.
        /// </summary>
        PdfG4 = PdfCompressionCCITT4,
        PdfJpegHigh = PdfCompressionJPEG,
    }
}
