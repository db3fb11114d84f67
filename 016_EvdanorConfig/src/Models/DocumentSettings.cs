/*
 * Groups the output options for generated PDF and TIFF files. These cover PDF conformance, viewer
 * page and layout modes, viewer preferences, and compression choices for colour and bitonal
 * images. They also include a binarisation threshold, password and encryption, and metadata text
 * templates. The parameterless constructor assigns a default to each of the nineteen properties,
 * so a new instance is complete without further setup.
 */
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.Config.Models
{
    public class DocumentSettings
    {
        public PdfConformance PdfConformanceType { get; set; }
        public PdfViewerPageMode PdfViewerPageModeType { get; set; }
        public PdfViewerLayoutMode PdfViewerLayoutModeType { get; set; }
        public PdfViewerPreferences PdfViewerPreferenceTypes { get; set; }
        public TiffCompressionConfig TiffCompressionType { get; set; }
        public TiffCreationMode TiffCreationMode { get; set; }
        public PdfCompression PdfCompressionColorImage { get; set; }
        public PdfCompression PdfCompressionBitonalImage { get; set; }
        public PdfAdvancedImageCompression PdfAdvancedImageCompressionType { get; set; }
        public PdfOptionalCompression PdfOptionalCompressionType { get; set; }
        /// <summary>
        /// Stored as a byte, so only values 0 through 255 fit; the constructor sets 38.
        /// </summary>
        public byte GdPicture1BppBradleyThreshold { get; set; }
        public string PdfPassword { get; set; }
        public PdfEncryption PdfEncryption { get; set; }
        public string PdfAuthorTemplate { get; set; }
        public string PdfTitleTemplate { get; set; }
        public string PdfSubjectTemplate { get; set; }
        public string PdfCreatorTemplate { get; set; }
        public string PdfProducerTemplate { get; set; }
        public string PdfCustomPropertyPrefix { get; set; }

        public DocumentSettings()
        {
            PdfConformanceType = PdfConformance.PdfNoAConformance;
            PdfViewerPageModeType = PdfViewerPageMode.UseNone;
            PdfViewerLayoutModeType = PdfViewerLayoutMode.Default;
            // A new instance rather than null, so its preferences can be read or changed right
            // away.
            PdfViewerPreferenceTypes = new PdfViewerPreferences();
            TiffCompressionType = TiffCompressionConfig.TIFF_LZW;
            TiffCreationMode = TiffCreationMode.TwoOverImages;
            PdfCompressionBitonalImage = PdfCompression.PdfG4;
            PdfCompressionColorImage = PdfCompression.PdfJpegHigh;
            PdfAdvancedImageCompressionType = PdfAdvancedImageCompression.JPEG2000;
            PdfOptionalCompressionType = PdfOptionalCompression.NONE;
            GdPicture1BppBradleyThreshold = 38;
            // An empty string rather than null, so string operations on the default need no null
            // check.
            PdfPassword = string.Empty;
            PdfEncryption = PdfEncryption.None;
            // Brace placeholders such as {User} and {Version} stay literal text in these
            // templates, and nothing in this class fills them in. Title and subject default to
            // empty strings.
            PdfAuthorTemplate = "{User}";
            PdfTitleTemplate = "";
            PdfSubjectTemplate = "";
            PdfCreatorTemplate = "evdanor. {Version}";
            PdfProducerTemplate = "evdanor. {Version} - Example Corp";
            PdfCustomPropertyPrefix = "sb.";
        }
    }
}
