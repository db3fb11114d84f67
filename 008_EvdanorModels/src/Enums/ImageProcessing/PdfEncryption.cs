/*
 * PDF encryption schemes numbered 0 to 5; None aliases PdfEncryptionNone.
 */
using System;
using System.ComponentModel;

namespace Evdanor.Models.Enums.ImageProcessing
{
    [Flags]
    public enum PdfEncryption
    {
        [Description("Keine")]
        PdfEncryptionNone = 0,
        /// <summary>
        /// Only the zero value has a Description label.
        /// </summary>
        PdfEncryption40BitRC4 = 1,
        PdfEncryption128BitRC4 = 2,
        PdfEncryption128BitAES = 3,
        PdfEncryption256BitAES = 4,
        PdfEncryption256BitAES2 = 5,

        None = PdfEncryptionNone,
    }
}
