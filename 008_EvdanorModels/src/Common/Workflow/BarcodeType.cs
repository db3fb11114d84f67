/*
 * Barcode types with XmlEnum names for XML and Description texts for display, plus alias spellings
 * that share values.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Evdanor.Models.Common.Workflow
{
    public enum BarcodeType
    {
        [XmlEnum("Aztec"), Description("Aztec")]
        Aztec   = 0,

        [XmlEnum("QR"), Description("QR code")]
        QR = 1,

        [XmlEnum("MicroQR"), Description("Micro QR code")]
        MicroQR = 2,

        [XmlEnum("Barcode1D"), Description("Barcode 1D")]
        Barcode1D = 3,

        [XmlEnum("DataMatrix"), Description("Data Matrix")]
        DataMatrix = 4,

        [XmlEnum("PDF417"), Description("PDF 417")]
        PDF417= 5,
        /// <summary>
        /// Aliases map to existing values, e.g. qr, QrCode and QRCode all equal QR = 1.
        /// </summary>
        MicroQr = MicroQR,
        QRCode = QR,
        QrCode = QR,
        aztec = Aztec,
        qr = QR,
        pdf417 = PDF417,
        dataMatrix = DataMatrix,
        /// <summary>
        /// code128 refers to Code128, declared on a later line; C# allows such forward references
        /// inside an enum.
        /// </summary>
        code128 = Code128,
        /// <summary>
        /// Code128 to Code39 take explicit values 6 to 10, following PDF417 = 5.
        /// </summary>
        [XmlEnum("Code128"), Description("Code 128")] Code128 = 6,
        [XmlEnum("Code128_2616Mm"), Description("Code 128 (26/16 mm)")] Code128_2616Mm = 7,
        [XmlEnum("Code128_3636Mm"), Description("Code 128 (36/36 mm)")] Code128_3636Mm = 8,
        [XmlEnum("Code128_4040Mm"), Description("Code 128 (40/40 mm)")] Code128_4040Mm = 9,
        [XmlEnum("Code39"), Description("Code 39")] Code39 = 10,
    }
}
