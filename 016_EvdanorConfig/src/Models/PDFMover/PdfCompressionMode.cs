/*
 * Declares three PDF compression modes; Reduce is the value zero, so it is the enum's default.
 */
namespace Evdanor.Config.Models.PDFMover
{
    public enum PdfCompressionMode
    {
        Reduce,
        HyperCompression,
        Both
    }

}
