/*
 * Turns scanned page images into output files. Each IDocument becomes a PDF or a TIFF, chosen by
 * WorkflowSettings.OutputType: its page images are loaded through GdPicture, converted to the
 * configured colour depth, and added to the output. The public Create methods feed documents into
 * CreatePdfDocument or CreateTiffDocument, which share ConvertToColorMode and raise the static
 * FileFinished event once an output file has all its pages. The callers raise DocumentFinished per
 * source document. The PDF path can then run OCR and a compression pass through IOcr and
 * IFileCompressor, and can finish by rewriting the saved file with document properties, XMP
 * metadata, an embedded attachment and a SHA-256 digest.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using System.Xml.Linq;
using EvdaNor.Models.Models.Workflow;
using Evdanor.Helper.Converters;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Enums;
using Evdanor.Models.Enums.ImageProcessing;
using Evdanor.Models.Interfaces.Document;
using Evdanor.Models.Interfaces.Page;
using Evdanor.Models.Interfaces.Register;
using Evdanor.Models.Models;
using Evdanor.Models.Models.Workflow;
using Document = Evdanor.Models.Models.Document;
using DocumentProperties = EvdaNor.Models.Models.Workflow.DocumentProperties;

namespace Evdanor.ImageProcessing;

public class DocumentGenerator : IDocumentGenerator
{
    #region Fields

    private readonly ILogger _log;
    private readonly IOcr _ocr;
    private readonly IFileCompressor _fileCompressor;

    /// <summary>
    /// Fallback for GdPicture1BppBradleyThreshold, used by every ConvertTo1BppBradley call in this
    /// class until the property is assigned.
    /// </summary>
    private const byte GD_PICTURE1_BPP_BRADLEY_THRESHOLD = 255;
    /// <summary>
    /// Null until the setter runs; the getter then returns this value instead of the constant, so
    /// one instance can use its own threshold without affecting other instances.
    /// </summary>
    private byte? _gdPicture1BppBradleyThreshold;
    private const float EMF_SCALE_FACTOR = 3.126f;
    /// <summary>
    /// Static, so the count is shared by all DocumentGenerator instances and threads. It is changed
    /// through Interlocked and reset to zero by every constructor, so creating a new generator
    /// restarts the FileNr numbering for all listeners.
    /// </summary>
    private static long _filesProcessed;
    private readonly LicenseMode _licenseMode;

    #endregion

    #region Properties

    public byte GdPicture1BppBradleyThreshold
    {
        get => _gdPicture1BppBradleyThreshold ?? GD_PICTURE1_BPP_BRADLEY_THRESHOLD;
        set => _gdPicture1BppBradleyThreshold = value;
    }

    #endregion

    #region Events

    /// <summary>
    /// Static event, so subscribers receive notifications from every instance, and the class keeps
    /// a reference to each handler until it is removed.
    /// </summary>
    public static event EventHandler<DocumentFinishedEventArgs>? DocumentFinished;
    private static void OnDocumentFinished(DocumentFinishedEventArgs e)
    {
        // The sender is the Type object of DocumentGenerator, not the instance, so handlers cannot
        // tell which generator raised the event; handlers run synchronously on the thread that is
        // creating the document.
        DocumentFinished?.Invoke(typeof(DocumentGenerator), e);
    }

    public static event EventHandler<FileFinishedEventArgs>? FileFinished;
    private static void OnFileFinished(FileFinishedEventArgs e)
    {
        FileFinished?.Invoke(typeof(DocumentGenerator), e);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Builds its own Ocr and FileCompressor from the logger. A null logger raises a plain
    /// Exception rather than ArgumentNullException, and _licenseMode ends as LicenseMode.Live,
    /// which is the value handed to the Ocr.
    /// </summary>
    public DocumentGenerator(ILogger logger)
    {
        _filesProcessed = 0;
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _licenseMode = LicenseMode.Trial;
        _licenseMode = LicenseMode.Live;
        _ocr = new Ocr(_log, _licenseMode);

        _fileCompressor = new FileCompressor(logger);
    }
    /// <summary>
    /// Accepts an IOcr instead of creating one; both the logger and the ocr are null-checked, and a
    /// FileCompressor is still built from the logger.
    /// </summary>
    public DocumentGenerator(ILogger logger, IOcr ocr)
    {
        _filesProcessed = 0;
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _licenseMode = LicenseMode.Trial;
        _licenseMode = LicenseMode.Live;
        _ocr = ocr ?? throw new Exception("IOcr not initialized!");

        _fileCompressor = new FileCompressor(logger);
    }
    /// <summary>
    /// Takes every collaborator from the caller. fileCompressor is stored without a null check, so
    /// ReducePdf, PdfProcessHyperCompressionMrc and the PDF compression options that call them need
    /// a non-null value.
    /// </summary>
    public DocumentGenerator(ILogger logger, IOcr ocr, IFileCompressor fileCompressor)
    {
        _filesProcessed = 0;
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _licenseMode = LicenseMode.Trial;
        _licenseMode = LicenseMode.Live;
        _ocr = ocr ?? throw new Exception("IOcr not initialized!");
        _fileCompressor = fileCompressor;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Dispatches one document to the PDF or TIFF writer; an OutputType matching neither case
    /// writes nothing and returns false. DocumentFinished fires after the attempt whether or not it
    /// succeeded, but an exception from the TIFF path, such as one for a document with no pages,
    /// propagates before the event is raised.
    /// </summary>
    public bool CreateDocument(IDocument document, WorkflowSettings workflowSettings)
    {
        bool success = false;

        switch (workflowSettings.OutputType)
        {
            case WorkflowTypes.OutputType.Pdf:
                success = CreatePdfDocument(document, workflowSettings);
                if (!success)
                {
                    _log.Error($"failed to create pdf document!");
                }
                break;

            case WorkflowTypes.OutputType.Tiff:
                success = CreateTiffDocument(document, workflowSettings);
                if (!success)
                {
                    _log.Error($"failed to create tiff document!");
                }
                break;
        }

        OnDocumentFinished(new DocumentFinishedEventArgs
        {
            DocumentNr = document.Number
        });

        return success;
    }

    /// <summary>
    /// Writes each document in list order with the same output type and raises DocumentFinished
    /// after each one. The returned flag is the result of the last document only: with three
    /// documents where the first fails and the others succeed it returns true, so earlier failures
    /// appear only in the log. An empty list returns false.
    /// </summary>
    public bool CreateDocuments(List<IDocument> documentsList, WorkflowSettings workflowSettings)
    {
        var success = false;

        switch (workflowSettings.OutputType)
        {
            case WorkflowTypes.OutputType.Pdf:
                foreach (var document in documentsList)
                {
                    success = CreatePdfDocument(document, workflowSettings);
                    if (!success)
                    {
                        _log.Error($"failed to create pdf document!");
                    }

                    OnDocumentFinished(new DocumentFinishedEventArgs
                    {
                        DocumentNr = document.Number
                    });
                }
                break;
            case WorkflowTypes.OutputType.Tiff:
                foreach (var document in documentsList)
                {
                    success = CreateTiffDocument(document, workflowSettings);
                    if (!success)
                    {
                        _log.Error($"failed to create tiff document!");
                    }

                    OnDocumentFinished(new DocumentFinishedEventArgs
                    {
                        DocumentNr = document.Number
                    });
                }
                break;
        }
        return success;
    }

    /// <summary>
    /// Appends every page of every document of every register, in register and document order, to
    /// the end of the given document's Pages list, then writes it as one output. The passed
    /// document is changed in place, and pages it already had stay in front.
    /// </summary>
    public bool CreateDocumentWithoutSeparation(IDocument document, IEnumerable<IRegister> registers,
        WorkflowSettings workflowSettings)
    {
        foreach (var register in registers)
        {
            foreach (var currentDocument in register.Documents)
            {
                foreach (var page in currentDocument.Pages)
                {
                    document.Pages.Add(page);
                }
            }
        }

        return CreateDocument(document, workflowSettings);
    }

    /// <summary>
    /// Writes each page as its own output file, building a one-page Document per index that carries
    /// the same Number and is marked IsSinglePageDocument. DocumentFinished fires once for the
    /// whole source document after the loop, while each written file raises FileFinished on its
    /// own. The result is the last page's result, and zero pages gives false.
    /// </summary>
    public bool CreateDocumentAsSinglePages(IDocument document, WorkflowSettings workflowSettings)
    {
        var success = false;

        switch (workflowSettings.OutputType)
        {
            case WorkflowTypes.OutputType.Pdf:
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    IDocument documentToCreate = new Document();
                    // Expects Filenames to hold one name per page at the same index: page i is
                    // written to Filenames[i], so an index past the end of Filenames fails for
                    // that page.
                    string fileName = document.Filenames[i];
                    documentToCreate.Filenames = new List<string> { fileName };
                    documentToCreate.Pages = new List<IPage> { document.Pages[i] };
                    documentToCreate.Number = document.Number;
                    documentToCreate.IsSinglePageDocument = true;
                    success = CreatePdfDocument(documentToCreate, workflowSettings);
                    if (!success)
                    {
                        _log.Error($"failed to create pdf document!");
                    }
                }
                break;

            case WorkflowTypes.OutputType.Tiff:
                for (int i = 0; i < document.Pages.Count; i++)
                {
                    IDocument documentToCreate = new Document();
                    string fileName = document.Filenames[i];
                    documentToCreate.Filenames = new List<string> { fileName };
                    documentToCreate.Pages = new List<IPage> { document.Pages[i] };
                    documentToCreate.Number = document.Number;
                    documentToCreate.IsSinglePageDocument = true;
                    success = CreateTiffDocument(documentToCreate, workflowSettings);
                    if (!success)
                    {
                        _log.Error($"failed to create tiff document!");
                    }
                }
                break;
        }

        OnDocumentFinished(new DocumentFinishedEventArgs
        {
            DocumentNr = document.Number
        });

        return success;
    }

    /// <summary>
    /// Builds a PDF at the first file name from the document's pages and returns false when any
    /// step inside the try fails. throwExceptions only turns non-OK GdPicture statuses into
    /// exceptions, which this method's own catch handles, so the remaining steps are skipped and
    /// false is returned. Steps run in a fixed order (add pages, save, close, OCR, optional
    /// compression, metadata) because each later step works on the file written by the earlier one.
    /// </summary>
    public bool CreatePdfDocument(IDocument document,
        WorkflowSettings workflowSettings, bool throwExceptions = false)
    {
        _log.Info($"CreatePdfDocument()");

        long total = 0;
        var sw = new Stopwatch();

        bool success = true;
        List<IPage> pages = document.Pages;
        // Evaluated before the try block, so an empty Filenames list throws
        // InvalidOperationException out of this method instead of returning false; only the first
        // name is used even when there are more.
        string filenameFirst = document.Filenames.First();
        using (var gdPicturePdf = new GdPicture14.GdPicturePDF())
        {
            try
            {
                // create pdf
                CreateOutputFolder(filenameFirst);

                // Settings enums are mapped onto GdPicture enums through EnumConverter. An
                // unmappable conformance falls back to PdfConformance.Unknown, and the two
                // compression settings fall back to the default value of the GdPicture enum.
                var pdfConformance =
                    EnumConverter.TryConvertEnum<PdfConformance, GdPicture14.PdfConformance>(
                        workflowSettings.DocumentGeneration.PdfConformanceType, GdPicture14.PdfConformance.Unknown);

                gdPicturePdf.NewPDF(pdfConformance);
                gdPicturePdf.EnableCompression(true);
                gdPicturePdf.SetCompressionForBitonalImage(
                    EnumConverter.TryConvertEnum<PdfCompression, GdPicture14.PdfCompression>(
                        workflowSettings.DocumentGeneration.PdfCompressionBitonalImage,
                        default));
                gdPicturePdf.SetCompressionForColorImage(
                    EnumConverter.TryConvertEnum<PdfCompression, GdPicture14.PdfCompression>(
                        workflowSettings.DocumentGeneration.PdfCompressionColorImage,
                        default));

                // set pdf properties (file info)
                // note: PDF Metadata (Author, Creator, Producer etc.) should be also set later, 
                // because SaveToFile() overrides the pdf creator property
                gdPicturePdf.SetAuthor(workflowSettings.DocumentProperties.Author);
                gdPicturePdf.SetCreator(workflowSettings.DocumentProperties.Creator);
                gdPicturePdf.SetKeywords(workflowSettings.DocumentProperties.Keywords);
                gdPicturePdf.SetProducer(workflowSettings.DocumentProperties.Producer);
                gdPicturePdf.SetSubject(workflowSettings.DocumentProperties.Subject);
                gdPicturePdf.SetTitle(workflowSettings.DocumentProperties.Title);

                // A null CustomProperties is allowed; entries with empty values are left out here
                // and in the later metadata pass alike.
                if (workflowSettings.DocumentProperties.CustomProperties != null)
                {
                    foreach (var property in workflowSettings.DocumentProperties.CustomProperties)
                    {
                        if (!string.IsNullOrEmpty(property.Value))
                        {
                            gdPicturePdf.SetCustomPDFInformation(property.Key, property.Value);
                        }
                    }
                }

                PdfSetViewer(gdPicturePdf, workflowSettings, throwExceptions);

                _log.Debug($"adding {pages.Count} pages to pdf ...");
                var pagesCur = 0;
                var pagesMax = pages.Count;
                // Each page gets its own GdPictureImaging, disposed at the end of the iteration.
                // Its image is loaded from the page's local file path, converted, added to the PDF
                // and released before the next page is read, so only one source page image is open
                // in a GdPictureImaging at a time.
                foreach (var page in pages)
                {
                    using GdPicture14.GdPictureImaging gdPictureImaging = new GdPicture14.GdPictureImaging();

                    int pageImageId = gdPictureImaging.CreateGdPictureImageFromFile(page.Location.LocalPath);

                    // Coloured pages bound for the MRC hyper-compression pass keep their original
                    // pixels; every other combination goes through ConvertToColorMode, including
                    // coloured pages when another compression option is chosen.
                    if (page.OutputIntent == GdPictureOutputIntent.Colored
                        && workflowSettings.PdfOptionalCompressionType == PdfOptionalCompression.HyperCompressionMRC)
                    {
                        // [MRC] skip color conversion, due to already enabled HyperCompression
                        _log.Warn($"skipping color conversion due to enabled HyperCompression");
                    }
                    else
                    {
                        ConvertToColorMode(gdPictureImaging, pageImageId, workflowSettings.ColorDetection,
                            workflowSettings.ColorMode, page.OutputIntent, workflowSettings.BitDepths, page.IsRescanned);

                    }
                    // The stopwatch times only the add-to-PDF step; its milliseconds are summed
                    // into total for the closing log line and the watch is reset for the next
                    // page.
                    sw.Start();

                    // BlackWhite and Gray add the image with the simple overload and read the
                    // status through GetStat; Automatic uses the advanced compression from the
                    // settings. A ColorMode value outside these three matches no case here, so the
                    // page would not be added.
                    switch (workflowSettings.ColorMode)
                    {
                        case WorkflowTypes.ColorMode.BlackWhite:
                        case WorkflowTypes.ColorMode.Gray:
                        {
                            // add image as page of our pdf document
                            gdPicturePdf.AddImageFromGdPictureImage(pageImageId, true, true);
                            GdPicture14.GdPictureStatus status = gdPicturePdf.GetStat();
                            _log.Verbose($"AddImageFromGdPictureImage BlackWhite/Gray - status: {status}",
                                Logging.Models.Enums.VerbosityLevel.Extended);
                            if (status != GdPicture14.GdPictureStatus.OK && throwExceptions)
                            {
                                throw new Exception($"AddImageFromGdPictureImage BlackWhite/Gray - status: {status}");
                            }

                            break;
                        }
                        case WorkflowTypes.ColorMode.Automatic:
                        {
                            // add image as page of our pdf document
                            // also see: https://www.gdpicture.com/DocumentationDotNet/Changelog/version_11/20191030

                            var pdfCompression =
                                EnumConverter.TryConvertEnum<PdfAdvancedImageCompression,
                                    GdPicture14.PdfAdvancedImageCompression>(workflowSettings.PdfCompression,
                                    default);
                            // The PdfCompression setting is mapped to GdPicture's
                            // PdfAdvancedImageCompression, falling back to that enum's default
                            // value when no mapping exists; this overload returns its status
                            // directly.
                            GdPicture14.GdPictureStatus status =
                                gdPicturePdf.AddImageFromGdPictureImage(pageImageId, pdfCompression);
                            _log.Debug(
                                $"AddImageFromGdPictureImage Color (comp: {pdfCompression}) - status: {status}");
                            if (status != GdPicture14.GdPictureStatus.OK && throwExceptions)
                            {
                                throw new Exception($"AddImageFromGdPictureImage Color - status: {status}");
                            }

                            break;
                        }
                    }

                    sw.Stop();
                    total += sw.ElapsedMilliseconds;
                    // pagesCur is zero-based, so for a three-page document the log reads 000/003,
                    // 001/003 and 002/003.
                    _log.Verbose(
                        $"AddImageFromGdPictureImage {pagesCur:000}/{pagesMax:000} ({workflowSettings.ColorMode}) took {sw.ElapsedMilliseconds}ms",
                        Logging.Models.Enums.VerbosityLevel.Extended);
                    sw.Reset();

                    // dispose of the gdPicture image (note: must be after AddImageFromGdPictureImage())
                    gdPictureImaging.ReleaseGdPictureImage(pageImageId);
                    pagesCur++;
                }

                // fire the FileFinished event
                Interlocked.Increment(ref _filesProcessed);
                // Raised once all pages are added but before the file is saved, so listeners see
                // the file counted even if SaveToFile later fails. The number is read after the
                // increment and, with several threads, may already include increments made by
                // other calls.
                OnFileFinished(new FileFinishedEventArgs
                {
                    FileNr = Interlocked.Read(ref _filesProcessed)
                });

                // save the pdf document
                GdPicture14.GdPictureStatus status2;

                // Encryption needs all three conditions: PdfPassword set to Active, a non-empty
                // password text and an Encryption other than None. Otherwise the file is saved
                // unencrypted.
                if (workflowSettings.PdfPassword == WorkflowTypes.PDFPassword.Active &&
                    !string.IsNullOrEmpty(workflowSettings.PdfPasswordText) && workflowSettings.Encryption != PdfEncryption.None)
                {
                    // The settings value is mapped to GdPicture's PdfEncryption by member name. If
                    // no member of that name exists, TryParse leaves pdfEncryption at its default
                    // value and the save still proceeds. The same text is passed as both the user
                    // and the owner password.
                    bool res = Enum.TryParse(workflowSettings.Encryption.ToString(), out GdPicture14.PdfEncryption pdfEncryption);

                    status2 = gdPicturePdf.SaveToFile(filenameFirst, pdfEncryption, workflowSettings.PdfPasswordText, workflowSettings.PdfPasswordText,
                        true, true, true, true, true, true, true, true);
                }
                else
                {
                    status2 = gdPicturePdf.SaveToFile(filenameFirst, true);
                }

                _log.Debug($"SaveToFile Filename: '{filenameFirst}', status: {status2}");
                // Unlike the page and close statuses, a failed save throws whatever
                // throwExceptions says. The exception lands in the catch below, so the method
                // returns false without running OCR, compression or metadata.
                if (status2 != GdPicture14.GdPictureStatus.OK)
                {
                    throw new Exception($"Error: SaveToFile failed - Filename: '{filenameFirst}', status: {status2}");
                }

                // dispose of the gdPicturePdf document and cached images (must be after SaveToFile())
                GdPicture14.GdPictureStatus status3 = gdPicturePdf.CloseDocument();
                // Closing releases this object's copy of the document; every step after this works
                // on the saved file by its name.
                if (status3 != GdPicture14.GdPictureStatus.OK && throwExceptions)
                {
                    throw new Exception($"Error: CloseDocument failed - Filename: '{filenameFirst}', status: {status3}");
                }

                // ocr pdf
                if (workflowSettings.OcrPdf == WorkflowTypes.SearchablePdf.On)
                {
                    sw.Start();

                    // OCR always uses the DEU dictionary; only the resolution comes from the
                    // settings. A resolution without a matching case gives a Dpi of 0, which
                    // Convert.ToInt16 passes on unchanged.
                    GdPictureOcrDictionary gdPictureOcrDictionary =
                        GetGdPictureOcrDictionarySettings(DictionaryLanguage.DEU, workflowSettings.ScanResolution);

                    var dpi = Convert.ToInt16(gdPictureOcrDictionary.Dpi);
                    OcrMode ocrModeNew = OcrMode.Lstm;
                    _ocr.OcrPdfPages(filenameFirst, workflowSettings.OcrSettings.OcrTrainedData, null, "*",
                        gdPictureOcrDictionary.DictionaryLanguage, dpi, "", ocrModeNew,
                        workflowSettings.OcrSettings.OcrTimeout, workflowSettings.OcrSettings.OcrThreadCount);

                    sw.Stop();
                    _log.Debug($"OcrPdfPages (Dpi: {dpi}, OcrMode: {ocrModeNew}) took {sw.ElapsedMilliseconds}ms");
                    sw.Reset();
                }

                _log.Debug($"Total add pages took {total}ms");

                // optional pdf compression
                if (workflowSettings.PdfOptionalCompressionType == PdfOptionalCompression.CompressAlreadySavedPdf)
                {
                    // out-file pdf compression
                    sw.Start();

                    // The compressor writes to a fresh temp path, so the saved PDF stays untouched
                    // until compression has reported success.
                    var tempFile = GetTempFile("pdf");

                    bool success3 = ReducePdf(filenameFirst, tempFile);

                    sw.Stop();
                    _log.Debug($"ReducePdf took {sw.ElapsedMilliseconds}ms");
                    sw.Reset();

                    // On success the original is deleted and the compressed copy is moved into its
                    // place; when the compressor reports failure, the uncompressed file is kept.
                    // Errors during the swap are logged and do not change the method's result.
                    if (success3)
                    {
                        // Compare compressed file sizes
                        CompareCompressedFileSizes(filenameFirst, tempFile);

                        // Replace original file with compressed file
                        try
                        {
                            File.Delete(filenameFirst);
                            File.Move(tempFile, filenameFirst);
                        }
                        catch (Exception e)
                        {
                            _log.Exception(e);
                        }
                    }
                }

                // Tested separately from the other compression option, but both read the same
                // property, so at most one of the two passes runs. It runs after OCR, and the
                // metadata pass that follows works on whichever file is in place afterwards.
                if (workflowSettings.PdfOptionalCompressionType ==
                    PdfOptionalCompression.HyperCompressionMRC)
                {
                    sw.Start();

                    string tempFile = GetTempFile("pdf");
                    _log.Debug($"temp file: '{tempFile}'");

                    bool success4 =
                        PdfProcessHyperCompressionMrc(filenameFirst,
                            tempFile);

                    sw.Stop();
                    _log.Debug($"PdfProcessHyperCompressionMrc took {sw.ElapsedMilliseconds}ms");
                    sw.Reset();

                    if (success4)
                    {
                        // Compare compressed file sizes
                        CompareCompressedFileSizes(filenameFirst, tempFile);

                        // Replace original file with compressed file
                        try
                        {
                            File.Delete(filenameFirst);
                            File.Move(tempFile, filenameFirst);
                        }
                        catch (Exception e)
                        {
                            _log.Exception(e);
                        }
                    }
                }

                // Re-apply XMP metadata via GdPicturePDF.SetMetadata() as last step
                ReapplyXmpMetadata(filenameFirst, workflowSettings.DocumentProperties);
            }
            catch (Exception e)
            {
                // Any failure inside the try, including the exceptions raised on purpose above and
                // failures from OCR, is logged here and turns the result into false; the using
                // block still disposes the GdPicturePDF.
                _log.Exception(e);
                success = false;
            }
        }

        return success;
    }

    /// <summary>
    /// Re-applies document properties as XMP metadata to an already-saved PDF.
    /// This is necessary because SaveToFile() overrides some metadata (e.g. Producer, Creator),
    /// and SetMetadata() must be called after the pdf is saved.
    /// </summary>
    private void ReapplyXmpMetadata(string pdfFileName, DocumentProperties props)
    {
        // Returns without touching the file when Author, Title, Subject, Creator and Producer are
        // all empty and no custom property has a value. Keywords and TransfervermerkXml are not
        // part of this test, so either of them alone does not lead to the rewrite, the attachment
        // or the hash.
        bool hasCustomProps = props.CustomProperties != null && props.CustomProperties.Any(kvp => !string.IsNullOrEmpty(kvp.Value));
        if (string.IsNullOrEmpty(props.Author) && string.IsNullOrEmpty(props.Title)
            && string.IsNullOrEmpty(props.Subject) && string.IsNullOrEmpty(props.Creator)
            && string.IsNullOrEmpty(props.Producer) && !hasCustomProps)
        {
            return;
        }

        try
        {
            // The result is saved to a side file next to the original and swapped in only after
            // that save reports OK, so a failed save leaves the original in place.
            string tempFile = pdfFileName + ".xmp.tmp";
            using (var pdf = new GdPicture14.GdPicturePDF())
            {
                // A load failure is only a warning: the method returns and the PDF keeps whatever
                // metadata the earlier save gave it.
                GdPicture14.GdPictureStatus status = pdf.LoadFromFile(pdfFileName, false);
                if (status != GdPicture14.GdPictureStatus.OK)
                {
                    _log.Warn($"ReapplyXmpMetadata: LoadFromFile failed: {status}");
                    return;
                }

                // Set individual properties (these set DocInformation which maps to XMP)
                if (!string.IsNullOrEmpty(props.Author)) pdf.SetAuthor(props.Author);
                if (!string.IsNullOrEmpty(props.Creator)) pdf.SetCreator(props.Creator);
                if (!string.IsNullOrEmpty(props.Keywords)) pdf.SetKeywords(props.Keywords);
                if (!string.IsNullOrEmpty(props.Producer)) pdf.SetProducer(props.Producer);
                if (!string.IsNullOrEmpty(props.Subject)) pdf.SetSubject(props.Subject);
                if (!string.IsNullOrEmpty(props.Title)) pdf.SetTitle(props.Title);

                if (props.CustomProperties != null)
                {
                    foreach (var property in props.CustomProperties)
                    {
                        if (!string.IsNullOrEmpty(property.Value))
                        {
                            pdf.SetCustomPDFInformation(property.Key, property.Value);
                            _log.Debug($"ReapplyXmpMetadata: custom property [{property.Key}] = '{property.Value}'");
                        }
                    }
                }

                // Manipulate the XMP XML directly to preserve the existing XMP packet structure.
                SetPdfXmpMetadata(pdf, props);

                // Embed Transfervermerk XML as PDF attachment (if present),
                // before the final SaveToFile() so it is included in the final file.
                if (props.TransfervermerkXml is { Length: > 0 })
                {
                    try
                    {
                        // The attachment name uses the value of the custom property named prefix
                        // plus Doc.Id, or unknown when that entry or the dictionary is missing.
                        // For example, prefix sb. and a Doc.Id value of 42 give
                        // transfervermerk_42.xml. A null prefix concatenates as empty here and
                        // looks up plain Doc.Id, whereas the hash step further down falls back to
                        // the sb. prefix.
                        var dtId = props.CustomProperties?.ContainsKey(props.CustomPropertyPrefix + "Doc.Id") == true
                            ? props.CustomProperties[props.CustomPropertyPrefix + "Doc.Id"]
                            : "unknown";
                        var fileName = $"transfervermerk_{dtId}.xml";

                        // The raw bytes are embedded from memory as an application/xml attachment;
                        // a failed embed is logged as a warning, and the save below still runs
                        // without the attachment.
                        using var ms = new MemoryStream(props.TransfervermerkXml);
                        var embedStatus = pdf.EmbedFile(ms, fileName,
                            "TR-RESISCAN Transfervermerk", "application/xml", "Data");
                        if (embedStatus == GdPicture14.GdPictureStatus.OK)
                            _log.Debug($"ReapplyXmpMetadata: Transfervermerk embedded ({props.TransfervermerkXml.Length} bytes, {fileName})");
                        else
                            _log.Warn($"ReapplyXmpMetadata: EmbedFile failed: {embedStatus}");
                    }
                    catch (Exception ex)
                    {
                        _log.Warn($"ReapplyXmpMetadata: Transfervermerk embed failed: {ex.Message}");
                    }
                }

                // Save to a temp file, then replace
                status = pdf.SaveToFile(tempFile, true);
                // The document is closed before its status is checked, so it is released on both
                // the success path and the failure path.
                pdf.CloseDocument();
                if (status != GdPicture14.GdPictureStatus.OK)
                {
                    _log.Warn($"ReapplyXmpMetadata: SaveToFile failed: {status}");
                    if (File.Exists(tempFile)) File.Delete(tempFile);
                    return;
                }
            }

            // Reached only after a successful save; the metadata-updated file now replaces the
            // original under its name.
            File.Delete(pdfFileName);
            File.Move(tempFile, pdfFileName);

            // Compute Doc.Hash.SHA256 — hashes the final PDF bytes.
            try
            {
                // The digest is taken from the file as it stands after the metadata swap, before
                // the save below writes the timestamp and hash into it. It therefore covers those
                // bytes, not the file that finally carries it.
                string pdfHash;
                using (var sha = SHA256.Create())
                using (var stream = File.OpenRead(pdfFileName))
                {
                    // BitConverter gives hyphen-separated upper-case pairs such as AB-0F; removing
                    // the hyphens and lowering the case yields a 64-character hex string such as
                    // ab0f and so on.
                    pdfHash = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
                }

                // Load the PDF, set the hash, save again — update XMP via string manipulation
                string prefix = props.CustomPropertyPrefix ?? "sb.";
                // The round-trip format o gives local time with fractional seconds and the UTC
                // offset; the same string goes into the document information and, escaped, into
                // the XMP.
                string timestamp = DateTime.Now.ToString("o");
                using (var pdf = new GdPicture14.GdPicturePDF())
                {
                    if (pdf.LoadFromFile(pdfFileName, false) == GdPicture14.GdPictureStatus.OK)
                    {
                        pdf.SetCustomPDFInformation(prefix + "FinalizationTimestamp", timestamp);
                        pdf.SetCustomPDFInformation(prefix + "Doc.Hash.SHA256", pdfHash);

                        // Update XMP via string manipulation to preserve the packet structure
                        string metadata = pdf.GetMetadata();
                        // The XMP is only extended when it already holds a closing pdfx tag, which
                        // SetPdfXmpMetadata writes when a custom property has a value. Without
                        // such a tag, the two values are stored only as document information
                        // entries.
                        if (!string.IsNullOrEmpty(metadata) && metadata.Contains("</pdfx:"))
                        {
                            string hashTags = $"<pdfx:{prefix}FinalizationTimestamp>{EscapeXml(timestamp)}</pdfx:{prefix}FinalizationTimestamp>\n" +
                                              $"<pdfx:{prefix}Doc.Hash.SHA256>{pdfHash}</pdfx:{prefix}Doc.Hash.SHA256>";
                            // The new elements go on the line after the last closing pdfx tag:
                            // insertAt finds that tag, lineEnd the newline ending its line, and
                            // the insert lands just past it. For example, if a closing
                            // pdfx:sb.Doc.Id tag is followed by a newline and the closing
                            // rdf:Description tag, the two elements go between them. With no
                            // newline after that tag, nothing is inserted, but SetMetadata still
                            // writes the unchanged packet.
                            int insertAt = metadata.LastIndexOf("</pdfx:");
                            if (insertAt > 0)
                            {
                                int lineEnd = metadata.IndexOf('\n', insertAt);
                                if (lineEnd > 0)
                                    metadata = metadata.Insert(lineEnd + 1, hashTags + "\n");
                            }
                            pdf.SetMetadata(metadata);
                        }

                        string hashTempFile = pdfFileName + ".hash.tmp";
                        // The original is only replaced by the hash temp file when this save
                        // returned OK.
                        GdPicture14.GdPictureStatus hashStatus = pdf.SaveToFile(hashTempFile);
                        // Closed before the file swap, so the document is released before the
                        // original is deleted and the temp file moved into its name.
                        pdf.CloseDocument();

                        if (hashStatus != GdPicture14.GdPictureStatus.OK)
                        {
                            _log.Warn($"ReapplyXmpMetadata: SaveToFile (hash) failed: {hashStatus}");
                            if (File.Exists(hashTempFile)) File.Delete(hashTempFile);
                        }
                        else
                        {
                            File.Delete(pdfFileName);
                            File.Move(hashTempFile, pdfFileName);

                            _log.Debug($"ReapplyXmpMetadata: Doc.Hash.SHA256={pdfHash}, FinalizationTimestamp={timestamp}");
                        }
                    }
                    else
                    {
                        pdf.CloseDocument();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here only costs the hash and the timestamp; the metadata file swap
                // above has already happened and stays.
                _log.Warn($"ReapplyXmpMetadata: Could not set Doc.Hash.SHA256/FinalizationTimestamp: {ex.Message}");
            }

            _log.Debug($"ReapplyXmpMetadata: metadata applied successfully");
        }
        catch (Exception ex)
        {
            // Every failure in this method ends as a warning: CreatePdfDocument still reports
            // success, and depending on where the work stopped, the file may or may not carry the
            // new metadata.
            _log.Warn($"ReapplyXmpMetadata failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Applies XMP metadata to a PDF by manipulating the existing XMP XML directly.
    /// Sets dc:title, dc:creator, dc:description, pdf:Keywords, pdf:Producer,
    /// xmp:CreatorTool, xmp:CreateDate, xmp:ModifyDate, and custom properties.
    /// </summary>
    private void SetPdfXmpMetadata(GdPicture14.GdPicturePDF pdf, DocumentProperties props)
    {
        try
        {
            // The packet is edited as text, not parsed, so existing namespaces, extra properties
            // and the xpacket wrapper survive. Only a packet containing the closing rdf:RDF tag is
            // edited; null, empty or other text gets a new minimal packet instead.
            string xmp = pdf.GetMetadata();

            if (!string.IsNullOrEmpty(xmp) && xmp.Contains("</rdf:RDF>"))
            {
                string updated = xmp;

                // dc:title
                if (!string.IsNullOrEmpty(props.Title))
                    updated = SetXmpRdfValue(updated, "dc:title", props.Title);

                // dc:creator
                if (!string.IsNullOrEmpty(props.Author))
                    updated = SetXmpRdfValue(updated, "dc:creator", props.Author);

                // dc:description
                if (!string.IsNullOrEmpty(props.Subject))
                    updated = SetXmpRdfValue(updated, "dc:description", props.Subject);

                // pdf:Keywords
                if (!string.IsNullOrEmpty(props.Keywords))
                    updated = SetXmpSimpleValue(updated, "pdf:Keywords", props.Keywords);

                // pdf:Producer
                if (!string.IsNullOrEmpty(props.Producer))
                    updated = SetXmpSimpleValue(updated, "pdf:Producer", props.Producer);

                // xmp:CreatorTool
                if (!string.IsNullOrEmpty(props.Creator))
                    updated = SetXmpSimpleValue(updated, "xmp:CreatorTool", props.Creator);

                // xmp:CreateDate and xmp:ModifyDate
                var now = DateTimeOffset.Now;
                // Both dates are set to the current local time each time metadata is written, as
                // year-month-day, T, hour:minute:second and an offset such as +01:00, so an
                // existing CreateDate is overwritten too.
                string isoDate = now.ToString("yyyy-MM-ddTHH:mm:sszzz");
                updated = SetXmpSimpleValue(updated, "xmp:CreateDate", isoDate);
                updated = SetXmpSimpleValue(updated, "xmp:ModifyDate", isoDate);

                // Custom properties as pdfx:
                if (props.CustomProperties != null && props.CustomProperties.Any(kvp => !string.IsNullOrEmpty(kvp.Value)))
                {
                    // Ensure pdfx namespace is declared
                    if (!updated.Contains("xmlns:pdfx="))
                    {
                        // String.Replace changes every rdf:about="" in the packet, so each such
                        // Description element gets the pdfx declaration; if the packet has none in
                        // exactly that form, no declaration is added.
                        updated = updated.Replace(
                            "rdf:about=\"\"",
                            "rdf:about=\"\"\n  xmlns:pdfx=\"http://ns.adobe.com/pdfx/1.3/\"");
                    }

                    // Each non-empty custom property becomes an element named pdfx: plus its
                    // escaped key. For example, key sb.Doc.Id with value 42 becomes an element
                    // pdfx:sb.Doc.Id holding 42, with the value escaped by SetXmpSimpleValue.
                    foreach (var property in props.CustomProperties)
                    {
                        if (!string.IsNullOrEmpty(property.Value))
                            updated = SetXmpSimpleValue(updated,
                                $"pdfx:{EscapeXml(property.Key)}", property.Value);
                    }
                }

                // A non-OK status is only logged and nothing is thrown, so ReapplyXmpMetadata
                // continues and saves the document with whatever XMP it holds.
                var status = pdf.SetMetadata(updated);
                if (status != GdPicture14.GdPictureStatus.OK)
                    _log.Warn($"SetMetadata returned: {status}");
                else
                    _log.Debug("XMP metadata updated successfully");
            }
            else
            {
                // No existing XMP — create minimal packet
                bool hasCP = props.CustomProperties != null && props.CustomProperties.Any(kvp => !string.IsNullOrEmpty(kvp.Value));
                var now = DateTimeOffset.Now;
                string isoDate = now.ToString("yyyy-MM-ddTHH:mm:sszzz");

                // The new packet declares the dc, pdf and xmp prefixes, and pdfx only when a
                // custom property has a value; hasCP controls both the declaration and the pdfx
                // elements, so those elements always have a declared prefix.
                string xmp2 = "<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n" +
                    "<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n" +
                    "<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n" +
                    "<rdf:Description rdf:about=\"\"\n" +
                    "  xmlns:dc=\"http://purl.org/dc/elements/1.1/\"\n" +
                    "  xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\"\n" +
                    "  xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\"" +
                    (hasCP ? "\n  xmlns:pdfx=\"http://ns.adobe.com/pdfx/1.3/\"" : "") + ">\n";

                if (!string.IsNullOrEmpty(props.Title))
                    xmp2 += $"  <dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">{EscapeXml(props.Title)}</rdf:li></rdf:Alt></dc:title>\n";
                if (!string.IsNullOrEmpty(props.Author))
                    xmp2 += $"  <dc:creator><rdf:Seq><rdf:li>{EscapeXml(props.Author)}</rdf:li></rdf:Seq></dc:creator>\n";
                if (!string.IsNullOrEmpty(props.Subject))
                    xmp2 += $"  <dc:description><rdf:Alt><rdf:li xml:lang=\"x-default\">{EscapeXml(props.Subject)}</rdf:li></rdf:Alt></dc:description>\n";
                if (!string.IsNullOrEmpty(props.Keywords))
                    xmp2 += $"  <pdf:Keywords>{EscapeXml(props.Keywords)}</pdf:Keywords>\n";
                if (!string.IsNullOrEmpty(props.Producer))
                    xmp2 += $"  <pdf:Producer>{EscapeXml(props.Producer)}</pdf:Producer>\n";
                if (!string.IsNullOrEmpty(props.Creator))
                    xmp2 += $"  <xmp:CreatorTool>{EscapeXml(props.Creator)}</xmp:CreatorTool>\n";

                // Here keys and values are escaped directly, because they are concatenated into
                // the packet instead of being passed through SetXmpSimpleValue.
                if (hasCP)
                {
                    foreach (var property in props.CustomProperties!)
                    {
                        if (!string.IsNullOrEmpty(property.Value))
                            xmp2 += $"  <pdfx:{EscapeXml(property.Key)}>{EscapeXml(property.Value)}</pdfx:{EscapeXml(property.Key)}>\n";
                    }
                }

                // Both dates carry the same timestamp and are not escaped, since the formatted
                // date holds only digits, dashes, colons, T and a sign.
                xmp2 += $"  <xmp:CreateDate>{isoDate}</xmp:CreateDate>\n";
                xmp2 += $"  <xmp:ModifyDate>{isoDate}</xmp:ModifyDate>\n";
                xmp2 += "</rdf:Description>\n</rdf:RDF>\n</x:xmpmeta>\n<?xpacket end=\"w\"?>";

                var status = pdf.SetMetadata(xmp2);
                if (status != GdPicture14.GdPictureStatus.OK)
                    _log.Warn($"SetMetadata (new XMP) returned: {status}");
                else
                    _log.Debug("XMP metadata created successfully");
            }
        }
        catch (Exception ex)
        {
            _log.Warn($"Failed to set XMP metadata: {ex.Message}");
        }
    }

    /// <summary>
    /// Sets or replaces a simple XMP value inside rdf:Description.
    /// Looks for &lt;tag&gt;...&lt;/tag&gt; and replaces its content.
    /// If not found, inserts before &lt;/rdf:Description&gt;.
    /// </summary>
    private static string SetXmpSimpleValue(string xmp, string tag, string value)
    {
        // Searches case-insensitively for the exact opening tag without attributes, and replaces
        // only the text up to the first matching close tag after it. For example, with
        // pdf:Producer holding Old and value A&B, the element ends up holding A&amp;B. A tag
        // written with attributes or in self-closing form is not found, so a new element is added
        // before the first closing rdf:Description tag; a packet without that tag comes back
        // unchanged.
        string open = $"<{tag}>";
        string close = $"</{tag}>";

        int openIdx = xmp.IndexOf(open, StringComparison.OrdinalIgnoreCase);
        if (openIdx >= 0)
        {
            int closeIdx = xmp.IndexOf(close, openIdx, StringComparison.OrdinalIgnoreCase);
            if (closeIdx > openIdx)
            {
                return xmp[..(openIdx + open.Length)] + EscapeXml(value) + xmp[closeIdx..];
            }
        }

        // Tag not found — insert before </rdf:Description>
        int descEnd = xmp.IndexOf("</rdf:Description>", StringComparison.OrdinalIgnoreCase);
        if (descEnd >= 0)
        {
            return xmp[..descEnd]
                + $"  {open}{EscapeXml(value)}{close}\n"
                + xmp[descEnd..];
        }

        return xmp;
    }

    /// <summary>
    /// Sets or replaces an rdf:Alt/rdf:Seq XMP value.
    /// For dc:title/dc:description, wraps in rdf:Alt with xml:lang="x-default".
    /// For dc:creator, wraps in rdf:Seq.
    /// </summary>
    private static string SetXmpRdfValue(string xmp, string tag, string value)
    {
        // Works like SetXmpSimpleValue but writes the value as a one-item rdf list: dc:creator
        // gets an rdf:Seq, and every other tag an rdf:Alt whose single rdf:li carries xml:lang
        // x-default. A replacement keeps only that one item, so a creator list with several names,
        // or a title in several languages, becomes the single new value.
        string open = $"<{tag}>";
        string close = $"</{tag}>";

        int openIdx = xmp.IndexOf(open, StringComparison.OrdinalIgnoreCase);
        if (openIdx >= 0)
        {
            int closeIdx = xmp.IndexOf(close, openIdx, StringComparison.OrdinalIgnoreCase);
            if (closeIdx > openIdx)
            {
                string listType = tag == "dc:creator" ? "Seq" : "Alt";
                string langAttr = listType == "Alt" ? " xml:lang=\"x-default\"" : "";
                string newContent = $"<rdf:{listType}><rdf:li{langAttr}>{EscapeXml(value)}</rdf:li></rdf:{listType}>";
                return xmp[..(openIdx + open.Length)] + newContent + xmp[closeIdx..];
            }
        }

        // Tag not found — insert before </rdf:Description>
        int descEnd = xmp.IndexOf("</rdf:Description>", StringComparison.OrdinalIgnoreCase);
        if (descEnd >= 0)
        {
            string listType = tag == "dc:creator" ? "Seq" : "Alt";
            string langAttr = listType == "Alt" ? " xml:lang=\"x-default\"" : "";
            string newTag = $"  {open}<rdf:{listType}><rdf:li{langAttr}>{EscapeXml(value)}</rdf:li></rdf:{listType}>{close}\n";
            return xmp[..descEnd] + newTag + xmp[descEnd..];
        }

        return xmp;
    }

    /// <summary>
    /// Escapes special XML characters.
    /// </summary>
    private static string EscapeXml(string s)
    {
        // Returns null for null input, because the null-conditional operator short-circuits the
        // whole chain. Ampersands are replaced first so the entities added afterwards are not
        // escaped again: a<b&c becomes a&lt;b&amp;c, not a&amp;lt;b&amp;c.
        return s?.Replace("&", "&amp;")
               .Replace("<", "&lt;")
               .Replace(">", "&gt;")
               .Replace("\"", "&quot;")
               .Replace("'", "&apos;");
    }

    /// <summary>
    /// Applies page mode, layout mode and viewer preferences from the settings to the PDF being
    /// built. Unmappable page and layout modes fall back to user-defined and single page. Each
    /// non-OK status is logged as an error and, with throwExceptions, thrown; CreatePdfDocument
    /// catches the exception and returns false.
    /// </summary>
    private void PdfSetViewer(GdPicture14.GdPicturePDF pdf, WorkflowSettings workflowSettings, bool throwExceptions)
    {
        GdPicture14.GdPictureStatus status =
            pdf.SetViewerPageMode(
                EnumConverter.TryConvertEnum<PdfViewerPageMode, GdPicture14.PdfViewerPageMode>(
                    workflowSettings.PdfViewerPageMode, GdPicture14.PdfViewerPageMode.PdvpmUserDefined));
        if (status != GdPicture14.GdPictureStatus.OK)
        {
            _log.Error(
                $"Error: failed to set SetViewerPageMode to {workflowSettings.PdfViewerPageMode} - Status: {status}");
            if (throwExceptions)
            {
                throw new Exception(
                    $"Error: failed to set SetViewerPageMode to {workflowSettings.PdfViewerPageMode} - Status: {status}");
            }
        }

        GdPicture14.GdPictureStatus status2 =
            pdf.SetViewerLayoutMode(
                EnumConverter.TryConvertEnum<PdfViewerLayoutMode, GdPicture14.PdfViewerLayoutMode>(
                    workflowSettings.PdfViewerLayoutMode, GdPicture14.PdfViewerLayoutMode.PdvlmSinglePage));
        if (status2 != GdPicture14.GdPictureStatus.OK)
        {
            _log.Error(
                $"Error: failed to set SetViewerLayoutMode to {workflowSettings.PdfViewerLayoutMode} - Status: {status2}");
            if (throwExceptions)
            {
                throw new Exception(
                    $"Error: failed to set SetViewerLayoutMode to {workflowSettings.PdfViewerLayoutMode} - Status: {status2}");
            }
        }

        // Walks every member of GdPicture's PdfViewerPreference enum, not the settings, and sets
        // the six members that have a matching settings flag.
        foreach (var item in Enum.GetValues(typeof(GdPicture14.PdfViewerPreference)))
        {
            GdPicture14.GdPictureStatus pdfViewerPreferencesStatus;

            switch (item)
            {
                case GdPicture14.PdfViewerPreference.PdvpCenterWindow:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(GdPicture14.PdfViewerPreference.PdvpCenterWindow,
                        workflowSettings.PdfViewerPreferences.CenterWindow);
                    break;
                case GdPicture14.PdfViewerPreference.PdvpDisplayDocTitle:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(
                        GdPicture14.PdfViewerPreference.PdvpDisplayDocTitle,
                        workflowSettings.PdfViewerPreferences.DisplayDocTitle);
                    break;
                case GdPicture14.PdfViewerPreference.PdvpFitWindow:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(GdPicture14.PdfViewerPreference.PdvpFitWindow,
                        workflowSettings.PdfViewerPreferences.FitWindow);
                    break;
                case GdPicture14.PdfViewerPreference.PdvpHideToolbar:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(GdPicture14.PdfViewerPreference.PdvpHideToolbar,
                        workflowSettings.PdfViewerPreferences.HideToolbar);
                    break;
                case GdPicture14.PdfViewerPreference.PdvpHideMenuBar:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(GdPicture14.PdfViewerPreference.PdvpHideMenuBar,
                        workflowSettings.PdfViewerPreferences.HideMenuBar);
                    break;
                case GdPicture14.PdfViewerPreference.PdvpHideWindowUi:
                    pdfViewerPreferencesStatus = pdf.SetViewerPreference(GdPicture14.PdfViewerPreference.PdvpHideWindowUi,
                        workflowSettings.PdfViewerPreferences.HideWindowUi);
                    break;
                // Any enum member without a case gets NotImplemented, which the check below logs
                // as an error and, when throwExceptions is set, throws, ending the whole PDF.
                default:
                    pdfViewerPreferencesStatus =
                        GdPicture14.GdPictureStatus.NotImplemented;
                    break;
            }

            if (pdfViewerPreferencesStatus != GdPicture14.GdPictureStatus.OK)
            {
                _log.Error(
                    $"Error: failed to set SetViewerPreference to {item} - Status: {pdfViewerPreferencesStatus}");
                if (throwExceptions)
                {
                    throw new Exception(
                        $"Error: failed to set SetViewerPreference to {item} - Status: {pdfViewerPreferencesStatus}");
                }
            }
        }
    }

    /// <summary>
    /// Writes the document as a single-page or multi-page TIFF depending on its page count, to the
    /// first file name or to null when there is none. Unlike the PDF path, an empty page list is
    /// not reported by a false return: the exception propagates to the caller.
    /// </summary>
    private bool CreateTiffDocument(IDocument document, WorkflowSettings workflowSettings)
    {
        _log.Info($"CreateTiffDocument()");

        bool success;
        List<IPage> pages = document.Pages;
        string filename = document.Filenames.FirstOrDefault();
        if (pages.Count > 0)
        {
            if (pages.Count == 1)
            {
                success = CreateSinglePageTiff(pages.First(), workflowSettings, filename);
            }
            else
            {
                success = CreateMultiPageTiff(pages, workflowSettings, filename);
            }
        }
        else
        {
            throw new Exception($"pages empty");
        }

        return success;
    }

    /// <summary>
    /// Loads, converts and saves one page. Any exception, including one for an unparseable
    /// compression setting, is logged and gives false, and FileFinished is raised only after a
    /// successful save.
    /// </summary>
    private bool CreateSinglePageTiff(IPage page, WorkflowSettings workflowSettings, string tiffFileName)
    {
        using (var tiffImage = new GdPicture14.GdPictureImaging())
        {
            try
            {
                // The folder is created before any image is loaded, so an unusable output path
                // fails before any image work.
                CreateOutputFolder(tiffFileName);

                int pageImageId = tiffImage.CreateGdPictureImageFromFile(page.Location.LocalPath);

                ConvertToColorMode(
                        tiffImage,
                        pageImageId,
                        workflowSettings.ColorDetection,
                        workflowSettings.ColorMode,
                        page.OutputIntent,
                        workflowSettings.BitDepths,
                        page.IsRescanned);

                // The detected compression appears only in the log line; the file itself is
                // written with the compression converted from the setting by GdPictureEnumHelper,
                // falling back to the default value. Detection still throws for a setting with no
                // matching GdPicture member, which aborts the save.
                GdPicture14.TiffCompression tiffCompressionType
                    = DetectTiffCompression(tiffImage, pageImageId, workflowSettings.TiffCompression);

                var tiffCompression = GdPictureEnumHelper.ConvertTiffCompression(
                        workflowSettings.TiffCompression, default);

                GdPicture14.GdPictureStatus status = tiffImage
                    .SaveAsTIFF(pageImageId, tiffFileName, tiffCompression, 90);
                _log.Debug($"TiffSaveAsMultiPageFile Page: 0, Filename: '{tiffFileName}', status: {status}, compression: {tiffCompressionType}");

                // The image is released before the status is checked, so a failed save does not
                // leave it loaded.
                tiffImage.ReleaseGdPictureImage(pageImageId);
                if (status != GdPicture14.GdPictureStatus.OK)
                {
                    _log.Error($"Error: SaveAsTIFF failed - Filename: '{tiffFileName}', status: {status}");
                    return false;
                }

                // fire the FileFinished event
                Interlocked.Increment(ref _filesProcessed);
                OnFileFinished(new FileFinishedEventArgs
                {
                    FileNr = Interlocked.Read(ref _filesProcessed)
                });
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds the TIFF around the first page's image. That image is saved as the start of the
    /// multi-page file and stays loaded as its handle; each further page is appended and released,
    /// and at the end the file is closed and the first image released. At least one page is
    /// required, since pagesList[0] is read first; any error throws into the catch and gives false.
    /// </summary>
    private bool CreateMultiPageTiff(List<IPage> pagesList, WorkflowSettings workflowSettings, string tiffFileName)
    {
        using (var tiffImage = new GdPicture14.GdPictureImaging())
        {
            try
            {
                IPage page;

                // init the tiff file with first image
                page = pagesList[0];
                CreateOutputFolder(tiffFileName);
                int pageImageIdC = tiffImage.CreateGdPictureImageFromFile(page.Location.LocalPath);
                
                // color conversion
                ConvertToColorMode(
                        tiffImage,
                        pageImageIdC,
                        workflowSettings.ColorDetection,
                        workflowSettings.ColorMode,
                        page.OutputIntent,
                        workflowSettings.BitDepths,
                        page.IsRescanned);

                tiffImage.GetBitDepth(pageImageIdC);

                // combined scans tiff compression
                    
                GdPicture14.TiffCompression tiffCompressionType
                = DetectTiffCompression(tiffImage, pageImageIdC, workflowSettings.TiffCompression);
                    
                // a) by workflowSettings.TiffCompression 
                if (workflowSettings.TiffCreationMode == TiffCreationMode.Uniform)
                {

                    // b) use the compression of the first page that does not use the bitonal compression
                    using (var pageCountTiffImage = new GdPicture14.GdPictureImaging())
                    {
                        // In Uniform mode one compression is chosen for all pages. Pages, the
                        // first included, are loaded one by one into a separate imaging object,
                        // converted and detected, and the scan stops at the first page whose
                        // compression has a numeric value other than 4; that page's value is then
                        // used. If every page gives 4, the last page's value stands. For example,
                        // values 4, 4 and 5 stop at the third page and use 5 for the whole file.
                        foreach (var pageLocal in pagesList)
                        {
                            int maxImageCount = 4;
                            
                            int fileIdTemp = pageCountTiffImage.CreateGdPictureImageFromFile(pageLocal.Location.LocalPath);
                            
                                ConvertToColorMode(
                                pageCountTiffImage,
                                fileIdTemp,
                                workflowSettings.ColorDetection,
                                workflowSettings.ColorMode,
                                pageLocal.OutputIntent,
                                workflowSettings.BitDepths,
                                pageLocal.IsRescanned);
                            
                            tiffCompressionType = DetectTiffCompression(pageCountTiffImage, fileIdTemp,
                                workflowSettings.TiffCompression);
                            pageCountTiffImage.ReleaseGdPictureImage(fileIdTemp);
                            if (maxImageCount != (int)tiffCompressionType)
                            {
                                break;
                            }
                        }
                    }
                }

                // The first page opens the file with the chosen compression; a non-OK status
                // throws before anything has been appended.
                GdPicture14.GdPictureStatus statusPageIdC = tiffImage
                    .TiffSaveAsMultiPageFile(pageImageIdC, tiffFileName, tiffCompressionType);
                _log.Debug($"TiffSaveAsMultiPageFile Page: 0, Filename: '{tiffFileName}', status: {statusPageIdC}, compression: {tiffCompressionType}");
                if (statusPageIdC != GdPicture14.GdPictureStatus.OK)
                {
                    throw new Exception($"Error: TiffSaveAsMultiPageFile failed - Filename: '{tiffFileName}', status: {statusPageIdC}");
                }

                // add the remaining pages
                for (int i = 1; i < pagesList.Count; i++)
                {
                    page = pagesList[i];
                    int pageImageId = tiffImage.CreateGdPictureImageFromFile(page.Location.LocalPath);

                    ConvertToColorMode(
                        tiffImage,
                        pageImageId,
                        workflowSettings.ColorDetection,
                        workflowSettings.ColorMode,
                        page.OutputIntent,
                        workflowSettings.BitDepths,
                        page.IsRescanned);

                    tiffImage.GetBitDepth(pageImageId);

                    // Dynamic mode detects the compression per appended page; in Uniform and any
                    // other mode, every later page reuses the value chosen before the first page
                    // was saved.
                    if (workflowSettings.TiffCreationMode == TiffCreationMode.Dynamic)
                    {
                        tiffCompressionType =
                        DetectTiffCompression(tiffImage, pageImageId, workflowSettings.TiffCompression);
                    }

                    // add image to multi page tiff file
                    statusPageIdC = tiffImage.TiffAddToMultiPageFile(pageImageIdC, pageImageId, tiffCompressionType);
                    _log.Debug($"TiffAddToMultiPageFile Page: {i} status: {statusPageIdC}");
                    if (statusPageIdC != GdPicture14.GdPictureStatus.OK)
                    {
                        throw new Exception($"Error: TiffAddToMultiPageFile failed - Page: {i}, Filename: '{tiffFileName}', status: {statusPageIdC}");
                    }

                    // dispose of gdPicture image for local page
                    statusPageIdC = tiffImage.ReleaseGdPictureImage(pageImageId);
                    _log.Debug($"status ReleaseGdPictureImage pageIdToAdd {pageImageId}: {statusPageIdC}");
                }

                // fire the FileFinished event
                Interlocked.Increment(ref _filesProcessed);
                // Raised after the last page is appended but before the file is closed, so a
                // listener can run while the TIFF is still being finished.
                OnFileFinished(new FileFinishedEventArgs
                {
                    FileNr = Interlocked.Read(ref _filesProcessed)
                });
                
                // close tiff file
                statusPageIdC = tiffImage.TiffCloseMultiPageFile(pageImageIdC);
                // Close and release statuses are only logged; a failure here still returns true.
                _log.Debug($"status TiffCloseMultiPageFile tiffImageId2 {pageImageIdC}: {statusPageIdC}");
                statusPageIdC = tiffImage.ReleaseGdPictureImage(pageImageIdC);
                _log.Debug($"status ReleaseGdPictureImage tiffImageId2 {pageImageIdC}: {statusPageIdC}");
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Automatic decides per image: CCITT4 for bitonal images and ZIP otherwise, so the result
    /// depends on the image after colour conversion. Other settings are mapped by member name onto
    /// GdPicture's TiffCompression; a name with no match is logged and thrown as
    /// InvalidCastException.
    /// </summary>
    private GdPicture14.TiffCompression DetectTiffCompression(
        GdPicture14.GdPictureImaging tiffImage,
        int pageImageId, TiffCompressionConfig selectedTiffCompression)
    {
        GdPicture14.TiffCompression tiffCompressionType;

        // automatic detection of bitonal or color/gray
        if (selectedTiffCompression == TiffCompressionConfig.Automatic)
        {
            tiffCompressionType = tiffImage.IsBitonal(pageImageId)
                ? GdPicture14.TiffCompression.TiffCompressionCCITT4
                : GdPicture14.TiffCompression.TiffCompressionZIP;
        }
        else
        {
            bool success = Enum.TryParse(selectedTiffCompression.ToString(), out tiffCompressionType);
            if (!success)
            {
                _log.Error($"Enum.TryParse failed to parse TiffCompressionType '{selectedTiffCompression}' - result: '{tiffCompressionType}'");
                throw new InvalidCastException($"Enum.TryParse failed to parse TiffCompressionType");
            }
        }

        return tiffCompressionType;
    }

    /// <summary>
    /// Sends the image to the rescanned or the normal conversion. Failures are logged and swallowed
    /// at this level and in both helpers, so a page that cannot be converted is still written in
    /// whatever form it has.
    /// </summary>
    private void ConvertToColorMode(GdPicture14.GdPictureImaging itemImage, int id,
        WorkflowTypes.ColorDetection colorDetection,
        WorkflowTypes.ColorMode colorMode,
        GdPictureOutputIntent gdPictureOutputIntent, WorkflowTypes.BitDepths bitdepths, bool isRescannedPage)
    {
        try
        {
            if (colorDetection == WorkflowTypes.ColorDetection.Disabled)
            {
                // With colour detection disabled, the page's intent is replaced by -1 cast to the
                // enum. Unless one of the named intents has that value, it matches no case in
                // either helper, and the image keeps the depth it was loaded with.
                gdPictureOutputIntent = (GdPictureOutputIntent)(-1);
            }

            if (isRescannedPage)
            {
                // legacy paper document
                ConvertToColorModeRescanned(itemImage, id, gdPictureOutputIntent, bitdepths);
            }
            else // normal document
            {
                ConvertToColorModeNormal(itemImage, id, gdPictureOutputIntent, colorMode, bitdepths);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// The page's intent picks the conversion within the limits of ColorMode. BlackWhite converts
    /// Black, Gray and Colored pages to 1 bpp with ConvertTo1BppBradley. Gray does the same for
    /// Black pages and takes Gray or Colored pages to the configured bit depth. Automatic follows
    /// the intent, using ConvertTo8Bpp216 instead of ConvertTo8BppQ for Colored pages at bpp8. An
    /// unknown ColorMode or bit depth throws ArgumentOutOfRangeException, which the catch only
    /// logs.
    /// </summary>
    private void ConvertToColorModeNormal(GdPicture14.GdPictureImaging itemImage, int id,
        GdPictureOutputIntent gdPictureOutputIntent, WorkflowTypes.ColorMode colorMode, WorkflowTypes.BitDepths bitdepths)
    {
        try
        {
            switch (colorMode)
            {
                // colorMode bw
                case WorkflowTypes.ColorMode.BlackWhite:
                    if (gdPictureOutputIntent is GdPictureOutputIntent.Black or GdPictureOutputIntent.Gray or GdPictureOutputIntent.Colored)
                    {
                        itemImage.ConvertTo1BppBradley(id, GdPicture1BppBradleyThreshold);
                    }
                    break;

                // colorMode gray
                case WorkflowTypes.ColorMode.Gray:
                {
                    if (gdPictureOutputIntent is GdPictureOutputIntent.Black)
                    {
                        itemImage.ConvertTo1BppBradley(id, GdPicture1BppBradleyThreshold);
                    }
                    else if (gdPictureOutputIntent is GdPictureOutputIntent.Gray or GdPictureOutputIntent.Colored)
                    {
                        switch (bitdepths)
                        {
                            case WorkflowTypes.BitDepths.bpp4:
                                itemImage.ConvertTo4BppQ(id);
                                break;
                            case WorkflowTypes.BitDepths.bpp8:
                                itemImage.ConvertTo8BppQ(id);
                                break;
                            case WorkflowTypes.BitDepths.bpp24:
                                itemImage.ConvertTo24BppRGB(id);
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    }
                    break;
                }
                // colorMode automatic
                case WorkflowTypes.ColorMode.Automatic:
                {
                    switch (gdPictureOutputIntent)
                    {
                        case GdPictureOutputIntent.Black:
                            itemImage.ConvertTo1BppBradley(id, GdPicture1BppBradleyThreshold);
                            break;
                        case GdPictureOutputIntent.Gray:
                            switch (bitdepths)
                            {
                                case WorkflowTypes.BitDepths.bpp4:
                                    itemImage.ConvertTo4BppQ(id);
                                    break;
                                case WorkflowTypes.BitDepths.bpp8:
                                    itemImage.ConvertTo8BppQ(id);
                                    break;
                                case WorkflowTypes.BitDepths.bpp24:
                                    itemImage.ConvertTo24BppRGB(id);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                            break;
                        case GdPictureOutputIntent.Colored:
                            switch (bitdepths)
                            {
                                case WorkflowTypes.BitDepths.bpp4:
                                    itemImage.ConvertTo4BppQ(id);
                                    break;
                                case WorkflowTypes.BitDepths.bpp8:
                                    itemImage.ConvertTo8Bpp216(id);
                                    break;
                                case WorkflowTypes.BitDepths.bpp24:
                                    itemImage.ConvertTo24BppRGB(id);
                                    break;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                            break;
                    }

                    break;
                }
                // Reached for a ColorMode other than the three handled; the exception is caught
                // below and logged, and the image stays unconverted.
                default:
                    throw new ArgumentOutOfRangeException(nameof(colorMode), colorMode, null);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// For rescanned pages ColorMode is ignored, and only the intent and bit depth count, with a
    /// different mapping. Gray goes to 4 bpp only for bpp4 and to 8 bpp for both bpp8 and bpp24;
    /// Colored uses ConvertTo8Bpp216 for bpp4 and bpp8 and goes to 24 bpp only for bpp24. For
    /// example, a Colored page at bpp4 ends at 8 bpp here but at 4 bpp on the normal path. Unknown
    /// depths are logged as fatal before the throw, and the catch logs them again.
    /// </summary>
    private void ConvertToColorModeRescanned(GdPicture14.GdPictureImaging itemImage, int id,
        GdPictureOutputIntent gdPictureOutputIntent, WorkflowTypes.BitDepths bitdepths)
    {
        try
        {
            switch (gdPictureOutputIntent)
            {
                case GdPictureOutputIntent.Black:
                    itemImage.ConvertTo1BppBradley(id, GdPicture1BppBradleyThreshold);
                    break;
                case GdPictureOutputIntent.Gray:
                    switch (bitdepths)
                    {
                        case WorkflowTypes.BitDepths.bpp4:
                            itemImage.ConvertTo4BppQ(id);
                            break;
                        case WorkflowTypes.BitDepths.bpp8:
                        case WorkflowTypes.BitDepths.bpp24:
                            itemImage.ConvertTo8BppQ(id);
                            break;
                        default:
                            _log.Fatal($"ArgumentOutOfRange: bitdepths with value '{bitdepths}'");
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                case GdPictureOutputIntent.Colored:
                    switch (bitdepths)
                    {
                        case WorkflowTypes.BitDepths.bpp4:
                        case WorkflowTypes.BitDepths.bpp8:
                            itemImage.ConvertTo8Bpp216(id);
                            break;
                        case WorkflowTypes.BitDepths.bpp24:
                            itemImage.ConvertTo24BppRGB(id);
                            break;
                        default:
                            _log.Fatal($"ArgumentOutOfRange: bitdepths with value '{bitdepths}'");
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Bundles the dictionary language, taken from the enum member name, with a DPI derived from
    /// the scan resolution. A resolution outside the four listed leaves Dpi at 0, and the other
    /// dictionary fields keep their defaults.
    /// </summary>
    private GdPictureOcrDictionary GetGdPictureOcrDictionarySettings(DictionaryLanguage dictionaryLanguage,
        WorkflowTypes.ScanResolution scanResolution)
    {
        var gdPictureOcrDictionary = new GdPictureOcrDictionary()
        {
            DictionaryLanguage = dictionaryLanguage.ToString(),
        };

        float gdPictureOcrDictionaryDpiResolution = 0;
        switch (scanResolution)
        {
            case WorkflowTypes.ScanResolution.Dpi200:
                gdPictureOcrDictionaryDpiResolution = 200;
                break;
            case WorkflowTypes.ScanResolution.Dpi250:
                gdPictureOcrDictionaryDpiResolution = 250;
                break;
            case WorkflowTypes.ScanResolution.Dpi300:
                gdPictureOcrDictionaryDpiResolution = 300;
                break;
            case WorkflowTypes.ScanResolution.Dpi600:
                gdPictureOcrDictionaryDpiResolution = 600;
                break;
        }

        gdPictureOcrDictionary.Dpi = gdPictureOcrDictionaryDpiResolution;
        return gdPictureOcrDictionary;
    }

    /// <summary>
    /// Runs GdPicture's OcrPage on the document's current page with the dictionary settings.
    /// Without throwExceptions, both a non-OK status and an exception are only logged; with it, the
    /// non-OK status becomes an exception that the catch logs and rethrows with its stack trace
    /// kept.
    /// </summary>
    private void OcrPdf(GdPicture14.GdPicturePDF gdPicturePdf,
        GdPictureOcrDictionary gdPictureOcrDictionary, bool throwExceptions = false)
    {
        _log.Info($"OcrPdf");

        try
        {
            GdPicture14.GdPictureStatus ocrStatus = gdPicturePdf.OcrPage(
                gdPictureOcrDictionary.DictionaryLanguage,
                gdPictureOcrDictionary.DictionaryPath,
                gdPictureOcrDictionary.CharWhiteList,
                gdPictureOcrDictionary.Dpi);

            _log.Debug($"OcrStatus: {ocrStatus}");
            if (ocrStatus != GdPicture14.GdPictureStatus.OK && throwExceptions)
            {
                throw new Exception($"Error: OcrPage failed - status: {ocrStatus}");
            }
        }
        catch (Exception e)
        {
            _log.Error($"Error on OcrPage!");
            _log.Exception(e);
            if (throwExceptions)
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Takes a file path and makes sure its directory exists. Path.GetDirectoryName returns null
    /// for a root path, which reaches the ArgumentNullException, and an empty string for a bare
    /// file name, which CreateDirectory rejects, so callers need a path that includes a directory.
    /// </summary>
    private void CreateOutputFolder(string path)
    {
        path = Path.GetDirectoryName(path);
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path ?? throw new ArgumentNullException("path"));
        }
    }

    /// <summary>
    /// Passes straight through to the compressor, which reads inputFile and writes outputFile; the
    /// caller decides whether the result replaces the original.
    /// </summary>
    public bool ReducePdf(string inputFile, string outputFile)
    {
        return _fileCompressor.PdfProcessReduce(inputFile, outputFile);
    }

    /// <summary>
    /// Same pass-through for the MRC hyper-compression pass; CreatePdfDocument swaps the output in
    /// only when this returns true.
    /// </summary>
    public bool PdfProcessHyperCompressionMrc(string inputFile, string outputFile)
    {
        return _fileCompressor.PdfProcessHyperCompressionMrc(inputFile, outputFile);
    }

    /// <summary>
    /// Compare the file sizes of the compressed file with the original file
    /// </summary>
    private void CompareCompressedFileSizes(string inputFile, string outputFile)
    {
        try
        {
            long initialFileSize = new FileInfo(inputFile).Length;
            long compressFileSize = new FileInfo(outputFile).Length;

            // Integer division rounds the ratio down: 5,000,000 bytes compressed to 1,250,000
            // gives 4X and 5000 KB -> 1250 KB, while 3,000,000 to 2,000,000 gives 1X. A compressed
            // size of 0 raises DivideByZeroException, and a file that grew gives 0X; both cases
            // are only logged.
            long compressRatio = initialFileSize / compressFileSize;
            _log.Debug("The compression ratio is " + compressRatio + "X.\n"
                                                                   + (initialFileSize / 1000) + " KB -> " +
                                                                   (compressFileSize / 1000) + " KB");
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Path.GetTempFileName creates an empty .tmp file and returns its name. Only that name's base
    /// is kept and given the new extension, so a base of tmpA1B2 with pdf gives tmpA1B2.pdf in the
    /// temp folder, a file this method does not create.
    /// </summary>
    public static string GetTempFile(string extension)
    {
        return Path.Combine(Path.GetTempPath(),
            Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + "." + extension);
    }

    #endregion
}
