/*
 * Builds barcode strings from client and document data; the full-information and short-variant
 * flags are off by default.
 */
using Evdanor.RegisterCreator.Models;

namespace Evdanor.RegisterCreator.Interfaces
{
    public interface IRegisterBarcodeGenerator
    {
        string GenerateBarcodeValue(BarcodeInformation barcodeInformation, bool fullClientInformation = false, bool shortVariant = false);

        string GenerateDatevUoBarcodeValue(string consultantId, string mandantId, string documentType, bool fullClientInformation = false, bool shortVariant = false);

        /// <summary>
        /// The MyTaxes variant also accepts an optional sub type.
        /// </summary>
        string GenerateDatevMyTaxesBarcodeValue(string consultantId, string mandantId, string documentType, string subType = null, bool fullClientInformation = false, bool shortVariant = false);
    }
}
