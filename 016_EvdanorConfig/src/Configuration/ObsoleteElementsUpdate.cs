/*
 * Upgrades configuration XML written in older layouts, one element at a time, grouped by area:
 * configuration, scanner, user, settings and model versions. Each method either copies the
 * element's text to where that value now lives, drops a removed feature with a warning, or logs an
 * element it does not know as an error. Values come from the element's first child text, so an
 * empty element yields null before any conversion. One method reacts to a node event instead and
 * fills a default list. The static Logger must be set before use, since every logging branch
 * dereferences it.
 */
using Evdanor.Config.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Common.User;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace Evdanor.Config.Configuration
{
    public static class ObsoleteElementsUpdate
    {
        /// <summary>
        /// Shared by all methods and null until a caller assigns it; any branch that logs would
        /// then throw NullReferenceException.
        /// </summary>
        public static ILogger Logger;

        /// <summary>
        /// Scanner fields that used to sit directly on the configuration go into
        /// configuration.Scanner, which must already exist.
        /// </summary>
        public static void UpdateConfigurationElement(Models.Configuration configuration, XmlElement xmlElement, int lineNumber)
        {
            switch (xmlElement.Name)
            {
                //Scanner
                case "CurrentScannerName":
                    configuration.Scanner.Name = xmlElement.FirstChild?.InnerText;
                    break;
                case "ScannerSerial":
                    configuration.Scanner.Serial = xmlElement.FirstChild?.InnerText;
                    break;
                case "ScannerCounter":
                    // Convert.ToInt32 turns null text (an empty element) into 0, but throws
                    // FormatException on non-numeric text such as "abc".
                    configuration.Scanner.Counter = Convert.ToInt32(xmlElement.FirstChild?.InnerText);
                    break;
                default:
                    LogMissingEntry(configuration, xmlElement, lineNumber);
                    break;
            }

        }
        public static void UpdateScannerElement(Scanner scanner, XmlElement xmlElement, int lineNumber)
        {
            switch (xmlElement.Name)
            {
                //Scanner
                case "ScannerName":
                    scanner.Name = xmlElement.FirstChild?.InnerText;
                    break;
                case "ScannerCounter":
                    scanner.Counter = Convert.ToInt32(xmlElement.FirstChild?.InnerText);
                    break;
                case "ScannerSerial":
                    scanner.Serial = xmlElement.FirstChild?.InnerText;
                    break;
                // Each child element is matched by name against the public properties of the
                // runtime type of scanner.Features. A child with no matching property is skipped
                // without any log entry.
                case "ScannerFeatures":
                    foreach (XmlNode childNode in xmlElement.ChildNodes)
                    {
                        var featureProp = scanner.Features.GetType().GetProperties()
                            .FirstOrDefault(f => f.Name == childNode.Name);

                        // Only bool properties are set. Convert.ToBoolean accepts True or False in
                        // any case; text such as "1" or an empty child throws FormatException.
                        if (featureProp != null && featureProp.PropertyType == typeof(bool))
                            featureProp.SetValue(scanner.Features, Convert.ToBoolean(childNode.InnerText));
                    }
                    break;
                default:
                    LogMissingEntry(scanner, xmlElement, lineNumber);
                    break;
            }
        }

        public static void UpdateUserElement(User user, XmlElement xmlElement, int lineNumber)
        {
            switch (xmlElement.Name)
            {
                // These three user elements are dropped with a warning, not an error; every other
                // name is logged as an error.
                case "Ftp":
                case "Smb":
                case "TransferMode":
                    LogIgnoredEntry(user, xmlElement, lineNumber);
                    break;
                default:
                    LogMissingEntry(user, xmlElement, lineNumber);
                    break;
            }
        }
        public static void UpdateSettingElement(Settings settings, XmlElement xmlElement, int lineNumber)
        {
            // The three sub-objects are created when absent so the cases below can write into
            // them. ProgramSettings is not created and must already exist for UserAutoLogoutTimer.
            settings.DocumentSettings ??= new DocumentSettings();
            settings.OcrSettings ??= new Evdanor.Models.Models.Settings.Evdanor.OcrSettings();
            settings.LdapSettings ??= new LdapSettings();

            switch (xmlElement.Name)
            {
                // De-facto renamed
                case "UserAutoLogoutTimer":
                    settings.ProgramSettings.UserAutoLogoutTimer = Convert.ToInt32(xmlElement.FirstChild?.InnerText);
                    break;

                case "PdfConformanceType":
                    // When TryParse fails, pdfType holds the enum's zero value, which is still
                    // assigned, so unreadable text replaces the setting instead of leaving it as
                    // it was.
                    Enum.TryParse(xmlElement.FirstChild?.InnerText, out Evdanor.Models.Enums.ImageProcessing.PdfConformance pdfType);
                    settings.DocumentSettings.PdfConformanceType = pdfType;
                    break;

                case "PdfCompressionType":
                    Enum.TryParse(xmlElement.FirstChild?.InnerText, out Evdanor.Models.Enums.ImageProcessing.PdfAdvancedImageCompression pdfCompressionType);
                    settings.DocumentSettings.PdfAdvancedImageCompressionType = pdfCompressionType;
                    break;

                case "TiffCompressionType":
                    Enum.TryParse(xmlElement.FirstChild?.InnerText, out Evdanor.Models.Enums.TiffCompressionConfig tiffCompressionType);

                    // BCCITT4 is folded into None; every other parsed value passes through,
                    // including the zero value from a failed parse.
                    if(tiffCompressionType == Evdanor.Models.Enums.TiffCompressionConfig.BCCITT4 ||
                        tiffCompressionType == Evdanor.Models.Enums.TiffCompressionConfig.None)
                        tiffCompressionType = Evdanor.Models.Enums.TiffCompressionConfig.None;

                    settings.DocumentSettings.TiffCompressionType = tiffCompressionType;
                    break;

                case "OcrTimeout":
                    settings.OcrSettings.OcrTimeout = Convert.ToInt32(xmlElement.FirstChild?.InnerText);
                    break;

                // Settings moved in own class
                case "LdapDomain":
                    // These flat elements move into LdapSettings; an empty element sets the field
                    // to null.
                    settings.LdapSettings.Domain = xmlElement.FirstChild?.InnerText;
                    break;
                case "LdapUsername":
                    settings.LdapSettings.Username = xmlElement.FirstChild?.InnerText;
                    break;
                case "LdapPassword":
                    settings.LdapSettings.Password = xmlElement.FirstChild?.InnerText;
                    break;
                case "LdapGroupName":
                    settings.LdapSettings.GroupName = xmlElement.FirstChild?.InnerText;
                    break;
                case "LdapOrganizationalUnit":
                    settings.LdapSettings.OrganizationalUnit = xmlElement.FirstChild?.InnerText;
                    break;

                //Removed Evdanor features
                case "PdfViewerPreference":
                case "WhoCanModify":
                case "PageSplit":
                case "BitDepth":
                    LogIgnoredEntry(settings, xmlElement, lineNumber);
                    break;

                default:
                    LogMissingEntry(settings, xmlElement, lineNumber);
                    break;
            }
        }
        /// <summary>
        /// The parameter is the KiModelVersions object. Its ImageModel and TextModel must exist for
        /// the threshold cases.
        /// </summary>
        public static void UpdateKiModelVersionsElement(KiModelVersions settings, XmlElement xmlElement, int lineNumber)
        {
            switch (xmlElement.Name)
            {
                // De-facto renamed
                case "IgnoreBlankPages":
                    // The old flag is inverted: IgnoreBlankPages true gives IncludeBlankPages
                    // false. An empty element gives null text, which Convert.ToBoolean reads as
                    // false, so IncludeBlankPages becomes true.
                    settings.IncludeBlankPages = !Convert.ToBoolean(xmlElement.FirstChild?.InnerText);
                    Logger.Warn("Serializer updated value of element: 'IncludeBlankPages' with value from 'IgnoreBlankPages'");
                    break;

                case "ImageThreshold":
                    if (xmlElement.FirstChild?.InnerText != null)
                    {
                        // Invariant culture fixes the decimal point, so "0.85" parses as 0.85 even
                        // on a machine that uses a comma for decimals.
                        settings.ImageModel.ModelThreshold = float.Parse(xmlElement.FirstChild.InnerText, CultureInfo.InvariantCulture.NumberFormat);
                        Logger.Warn("Serializer updated value of element: 'ImageModel/ModelThreshold' with value from 'ImageThreshold'");
                    }
                    break;

                case "TextThreshold":
                    if (xmlElement.FirstChild?.InnerText != null)
                    {
                        settings.TextModel.ModelThreshold = float.Parse(xmlElement.FirstChild.InnerText, CultureInfo.InvariantCulture.NumberFormat);
                        Logger.Warn("Serializer updated value of element: 'TextModel/ModelThreshold' with value from 'TextThreshold'");
                    }
                    break;

                case "IncludeBackPages":
                    if (xmlElement.FirstChild?.InnerText != null)
                    {
                        // bool.Parse runs only when text exists and throws on anything other than
                        // True or False; true here gives OnlyFrontPages false.
                        settings.OnlyFrontPages = !bool.Parse(xmlElement.FirstChild.InnerText);
                        Logger.Warn("Serializer updated value of element: 'OnlyFrontPages' with value from 'KiModelVersions.IncludeBackPages'");
                    }
                    break;

                default:
                    LogMissingEntry(settings, xmlElement, lineNumber);
                    break;
            }
        }

        /// <summary>
        /// Takes a node event instead of an element, reacts only to the legacy startup-load
        /// element, and never reads that element's value.
        /// </summary>
        public static void UpdateTransferDatevSettings(XmlNodeEventArgs e, TransferConfigSettings.DatevSettings datevSettings)
        {
            if (e.Name == "LoadDatevAtStartup")
            {
                //default behavior --> load Datev Organization Units to select
                if(datevSettings.FetchStructuresAtStart == null
                    || !datevSettings.FetchStructuresAtStart.Any())
                {
                    // A null or empty list is replaced by one holding a single default API type; a
                    // list that already has entries is kept unchanged.
                    datevSettings.FetchStructuresAtStart = [];
                    datevSettings.FetchStructuresAtStart.Add(DatevApiType.DatevUo);
                }
            }
        }


        /// <summary>
        /// For elements that are known but retired: logged as a warning, with the area object, the
        /// element and its line.
        /// </summary>
        private static void LogIgnoredEntry(object area, XmlElement element, int lineNumber)
        {
            Logger.Warn($"Serializer ignored unknown element: '{area}' '{element}' on line '{lineNumber}'");
        }
        /// <summary>
        /// For elements no case maps: logged as an error, so unexpected content stands out from
        /// retired elements.
        /// </summary>
        private static void LogMissingEntry(object area, XmlElement element, int lineNumber)
        {
            Logger.Error($"Serializer found unknown element: '{area}' '{element}' on line '{lineNumber}'");
        }
    }
}
