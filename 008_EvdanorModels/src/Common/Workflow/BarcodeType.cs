using System.ComponentModel;
using System.Xml.Serialization;

namespace Evdanor.Models.Common.Workflow
{
    /// <summary>
    /// XmlEnum fixes the XML text to the member name; Description supplies a display label like "QR
    /// code".
    /// </summary>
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
    }
}
