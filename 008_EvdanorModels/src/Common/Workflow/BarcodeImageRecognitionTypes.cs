/*
 * Barcode families for recognition, numbered implicitly from Aztec = 0 to PDF417 = 5.
 */
namespace Evdanor.Models.Common.Workflow
{
    public enum BarcodeImageRecognitionTypes
    {
        Aztec,
        QR,
        MicroQR,
        Barcode1D,
        DataMatrix,
        PDF417
    }
}
