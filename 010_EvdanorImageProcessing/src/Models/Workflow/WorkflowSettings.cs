using Evdanor.Config.Models;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;
using Evdanor.Models.Models.Settings.Evdanor;
using Evdanor.Models.Models.Workflow;

namespace EvdaNor.Models.Models.Workflow;

/// <summary>
/// What DocumentGenerator needs to write one workflow's documents: output type, colour handling,
/// PDF and TIFF options, viewer settings, password, OCR and the document properties.
/// </summary>
public class WorkflowSettings
{
    public WorkflowTypes.OutputType OutputType { get; set; }
    public DocumentSettings DocumentGeneration { get; set; }
    public DocumentProperties DocumentProperties { get; set; }
    public WorkflowTypes.ColorDetection ColorDetection { get; set; }
    public WorkflowTypes.ColorMode ColorMode { get; set; }
    public WorkflowTypes.BitDepths BitDepths { get; set; }
    public PdfAdvancedImageCompression PdfCompression { get; set; }
    public PdfOptionalCompression PdfOptionalCompressionType { get; set; }
    public WorkflowTypes.PDFPassword PdfPassword { get; set; }
    public string PdfPasswordText { get; set; }
    public PdfEncryption Encryption { get; set; }
    public WorkflowTypes.SearchablePdf OcrPdf { get; set; }
    public WorkflowTypes.ScanResolution ScanResolution { get; set; }
    public OcrSettings OcrSettings { get; set; }
    public PdfViewerPageMode PdfViewerPageMode { get; set; }
    public PdfViewerLayoutMode PdfViewerLayoutMode { get; set; }
    public PdfViewerPreferences PdfViewerPreferences { get; set; }
    public TiffCompressionConfig TiffCompression { get; set; }
    public TiffCreationMode TiffCreationMode { get; set; }
}

/// <summary>
/// The PDF information fields, custom properties (names carry CustomPropertyPrefix) and the
/// Transfervermerk XML that is embedded in the written PDF.
/// </summary>
public class DocumentProperties
{
    public string Author { get; set; }
    public string Creator { get; set; }
    public string Keywords { get; set; }
    public string Producer { get; set; }
    public string Subject { get; set; }
    public string Title { get; set; }
    public Dictionary<string, string> CustomProperties { get; set; }
    public string CustomPropertyPrefix { get; set; }
    public byte[] TransfervermerkXml { get; set; }
}
