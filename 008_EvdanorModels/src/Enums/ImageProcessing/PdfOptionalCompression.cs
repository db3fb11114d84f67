/*
 * Optional PDF compression steps; values 0 to 2 have labels, 3 and 4 are further steps.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum PdfOptionalCompression
    {
        [Description("Keine")]
        None = 0,
        [Description("Reduce")]
        Reduce = 1,
        [Description("HyperCompression")]
        HyperCompression = 2,
        /// <summary>
        /// NONE, HyperCompressionMRC and CompressAlreadySavedPdf alias 0, 2 and 1.
        /// </summary>
        NONE = None,
        JbigImageAndMmrOtherPages = 3,
        PdfRendererCompression = 4,
        HyperCompressionMRC = HyperCompression,
        CompressAlreadySavedPdf = Reduce,
    }
}
