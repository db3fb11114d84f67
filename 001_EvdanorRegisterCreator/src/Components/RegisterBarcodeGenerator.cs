/*
 * Builds the text encoded in register barcodes. GenerateBarcodeValue picks a '#'-separated layout
 * by structure type and fills it from a BarcodeInformation. Helper methods supply the tag (in full
 * or short form), the client id and the category segments. The two shortcut generators build DATEV
 * UO and MyTaxes values from plain strings. Category text goes through ReplaceSpecialChars, which
 * rewrites characters only for MyTaxes.
 */
using System;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Components
{
    public class RegisterBarcodeGenerator : IRegisterBarcodeGenerator
    {
        private readonly ILogger _log;
        private const string SB_DATEV_UO_TAG = "evdanor";
        private const string SB_DATEV_UO_TAG_SHORT = "duo";
        private const string SB_DATEV_MY_TAXES_TAG = "meinesteuer";
        private const string SB_DATEV_MY_TAXES_TAG_SHORT = "dmt";
        private const string SB_AGENDA_TAG = "agenda";
        private const string SB_AGENDA_TAG_SHORT = "agd";
        private const string SB_DATEV_PA_TAG_SHORT = "pa";
        private const string SB_DATEV_PA_TAG = "personalakte";
        private const string CATEGORY_ID_MARKER = "id:";

        public RegisterBarcodeGenerator(ILogger logger)
        {
            // A null logger fails at construction, so GetCategory and GetSubCategory can log
            // warnings without checking the logger.
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public string GenerateBarcodeValue(BarcodeInformation barcodeInformation, bool fullClientInformation = false,
            bool shortVariant = false)
        {
            // A structure type not handled below leaves this empty string as the result.
            string barcodeValue = "";

            switch (barcodeInformation.StructureType)
            {
                case StructureType.DatevMyTaxes:
                    // Four segments, for example #meinesteuer#<client>#<tax year>#<folder id>, or
                    // #dmt#… in the short form.
                    barcodeValue =
                        $"#{GetDatevMyTaxesTag(shortVariant)}#{GetClientId(barcodeInformation, fullClientInformation)}#{barcodeInformation.TaxYear}#{barcodeInformation.FolderId}";
                    break;
                case StructureType.DatevUo:
                    // Category and subcategory come from the helpers below, which may produce an
                    // 'id:' segment in the short form.
                    barcodeValue =
                        $"#{GetDatevUoTag(shortVariant)}#{GetClientId(barcodeInformation, fullClientInformation)}#{GetCategory(barcodeInformation, shortVariant)}#{GetSubCategory(barcodeInformation, shortVariant)}";
                    break;
                case StructureType.Agenda:
                    barcodeValue = $"#{GetAgendaTag(shortVariant)}#{barcodeInformation.CategoryId}";
                    break;
                case StructureType.DatevPersonalAkte:
                    barcodeValue =
                        $"#{GetDatevPersonalAkteTag(shortVariant)}#{barcodeInformation.ClientNumber}";
                    break;
                case StructureType.CsvToRegister:
                    // The three fields are inserted as given, with no tag lookup and no character
                    // conversion.
                    barcodeValue =
                        $"#{barcodeInformation.Category}#{barcodeInformation.ClientNumber}#{barcodeInformation.ClientId}";
                    break;
                default:
                    break;
            }
            return barcodeValue;
        }

        public string GenerateDatevUoBarcodeValue(string consultantId, string mandantId, string documentType, bool fullClientInformation = false,
            bool shortVariant = false)
        {
            // The value ends with '#' and an empty last segment. DatevUo leaves the document type
            // unchanged, so "Belege" for client 12345 gives #evdanor#12345#Belege#.
            return
                $"#{GetDatevUoTag(shortVariant)}#{mandantId}#{ConvertDocumentType(documentType, StructureType.DatevUo)}#";
        }
        public string GenerateDatevMyTaxesBarcodeValue(string consultantId, string mandantId, string documentType, string? subType = null,
            bool fullClientInformation = false,
            bool shortVariant = false)
        {
            // Same layout as the UO shortcut, but the document type is rewritten. "Lohn Steuer"
            // for client 12345 gives #meinesteuer#12345#Lohn_Steuer#.
            return
                $"#{GetDatevMyTaxesTag(shortVariant)}#{mandantId}#{ConvertDocumentType(documentType, StructureType.DatevMyTaxes)}#";
        }

        private string GetDatevUoTag(bool shortVariant = false)
        {
            return shortVariant ? SB_DATEV_UO_TAG_SHORT : SB_DATEV_UO_TAG;
        }

        private string GetAgendaTag(bool shortVariant = false)
        {
            return shortVariant ? SB_AGENDA_TAG_SHORT : SB_AGENDA_TAG;
        }
        private string GetDatevPersonalAkteTag(bool shortVariant = false)
        {
            return shortVariant ? SB_DATEV_PA_TAG_SHORT : SB_DATEV_PA_TAG;
        }

        private string GetDatevMyTaxesTag(bool shortVariant = false)
        {
            return shortVariant ? SB_DATEV_MY_TAXES_TAG_SHORT : SB_DATEV_MY_TAXES_TAG;
        }

        private string GetClientId(BarcodeInformation barcodeInformation, bool fullClientInformation = false)
        {
            string clientId;

            // The stored ClientId is used only when full information is requested, one of the
            // three number parts is missing and ClientId itself is set.
            if (fullClientInformation && (string.IsNullOrEmpty(barcodeInformation.ConsultantNumber) ||
                                          string.IsNullOrEmpty(barcodeInformation.ClientNumber) ||
                                          string.IsNullOrEmpty(barcodeInformation.BaseNumber)) &&
                !string.IsNullOrEmpty(barcodeInformation.ClientId))
            {
                clientId = barcodeInformation.ClientId;
            }
            else if (fullClientInformation)
            {
                // Reached with full information when all three parts are set, or when ClientId is
                // empty as well. Missing parts stay empty, so consultant 100 and client 5 with no
                // base number give "100-5-".
                clientId = $"{barcodeInformation.ConsultantNumber}-{barcodeInformation.ClientNumber}-{barcodeInformation.BaseNumber}";
            }
            else
            {
                // The plain form is just the client number, or an empty string if it is null.
                clientId = barcodeInformation.ClientNumber ?? "";
            }

            return clientId;
        }

        private string GetCategory(BarcodeInformation barcodeInformation, bool shortVariant = false)
        {
            string? category = null;
            // In the short form, a set CategoryId becomes 'id:' plus the id. Without one a warning
            // is logged and the converted category name is used, as in the long form.
            if (shortVariant && !string.IsNullOrEmpty(barcodeInformation.CategoryId))
            {
                category = CATEGORY_ID_MARKER + barcodeInformation.CategoryId;
            }
            else if (shortVariant)
            {
                _log.Warn("short variant of category not available");
            }

            if (string.IsNullOrEmpty(category))
            {
                category = ConvertDocumentType(barcodeInformation.Category, barcodeInformation.StructureType);
            }

            return category;
        }

        private string GetSubCategory(BarcodeInformation barcodeInformation, bool shortVariant = false)
        {
            string? subCategory = null;
            if (shortVariant && !string.IsNullOrEmpty(barcodeInformation.SubCategoryId))
            {
                subCategory = CATEGORY_ID_MARKER + barcodeInformation.SubCategoryId;
            }
            else if (shortVariant)
            {
                _log.Warn("short variant of category not available");
            }

            if (string.IsNullOrEmpty(subCategory))
            {
                // Same fallback as GetCategory, applied to SubCategoryId and SubCategory.
                subCategory = ConvertDocumentType(barcodeInformation.SubCategory, barcodeInformation.StructureType);
            }

            return subCategory;
        }

        string ConvertDocumentType(string documentType, StructureType structureType)
        {
            documentType = ReplaceSpecialChars(documentType, structureType);
            return documentType;
        }

        private string ReplaceSpecialChars(string input, StructureType structureType)
        {
            string result = input;

            switch (structureType)
            {
                // DatevUo text passes through unchanged, as does text for any other type,
                // including null input.
                case StructureType.DatevUo:
                    break;
                case StructureType.DatevMyTaxes:
                    // Order matters: spaces become '_' before hyphens are dropped, so "A - B"
                    // turns into "A__B". Umlauts and ß are spelled out, so "Prüfung" becomes
                    // "Pruefung". A null input throws here.
                    result = result.Replace(" ", "_");
                    result = result.Replace("-", "");
                    result = result.Replace("/", "_");
                    result = result.Replace("Ä", "Ae");
                    result = result.Replace("Ö", "Oe");
                    result = result.Replace("Ü", "Ue");
                    result = result.Replace("ä", "ae");
                    result = result.Replace("ö", "oe");
                    result = result.Replace("ü", "ue");
                    result = result.Replace("ß", "ss");
                    break;
            }
            return result;
        }
    }
}
