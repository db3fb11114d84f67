/*
 * Runs OCR through the GdPicture library, either over the pages of a PDF to add a text layer or
 * over a raster image to return the recognised text. The PDF methods load the file and run OCR.
 * They then save to the given output file, or to a temp file that replaces the input, and close
 * the document. Failures are logged rather than thrown, except in GetText and in the page-status
 * check of ExtractOcrFromFileMulti. The image methods build a GdPictureOCR engine from a
 * trained-data folder chosen by GetResourceFolder and from languages mapped by GetOcrLanguages.
 * The cancellation token field is the only state that a page-range call shares with its page
 * callbacks.
 */
using GdPicture14;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Path = System.IO.Path;

namespace Evdanor.ImageProcessing;

public class Ocr : GdPictureInit, IOcr
{
    private readonly ILogger _log;

    /// <summary>
    /// Read by OnBeforePageOcr while OcrPages runs. Each page-range call stores its token here
    /// first, so the handler sees the token of the latest call on this instance.
    /// </summary>
    private CancellationToken _cancellationToken;

    /// <summary>
    /// The logger is required, and GdPicture is initialised with it and the license mode before any
    /// method of this class can create a GdPicture object.
    /// </summary>
    public Ocr(ILogger logger, LicenseMode licenseMode)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");

        InitGdPicture(_log, licenseMode);
    }

    /// <summary>
    /// Adds OCR text one page at a time, with one OcrPage call per page, and returns nothing, so
    /// every failure is only logged. With outputFile null the result replaces inputFile: for
    /// example, OcrPdf("a.pdf", set) saves to a temp file and then moves it over a.pdf.
    /// </summary>
    public void OcrPdf(string inputFile, OcrTrainedData tessdataSet, string outputFile = null, string dictionary = "deu", int dpi = 300)
    {
        _log.Info($"OcrPDF(inputFile: '{inputFile}', tessdataset: {tessdataSet}, outputFile: '{outputFile}', dictionary: '{dictionary}', dpi: {dpi} )");

        var needToReplaceInputFile = false;

        using var gdPicturePdf = new GdPicturePDF();
        GdPictureStatus status = gdPicturePdf.LoadFromFile(inputFile, false);
        HandleGdPictureStatus("LoadFromFile", status, -1, inputFile);

        // Resolved before the status check, so it is also computed when the load failed.
        var resourceFolder = GetResourceFolder(tessdataSet);
        if (status == GdPictureStatus.OK)
        {
            var numPageCount = gdPicturePdf.GetPageCount();
            status = gdPicturePdf.GetStat();
            HandleGdPictureStatus("GetPageCount", status, -1, inputFile);

            // Pages are 1-based. A failed page is logged and the loop goes on, so the saved file
            // can mix recognised and unrecognised pages.
            for (var page = 1; page <= numPageCount; page++)
            {
                status = gdPicturePdf.SelectPage(page);
                HandleGdPictureStatus($"Ocr - OcrPdf - SelectPage({page})", status, -1, inputFile, page);

                status = gdPicturePdf.OcrPage(dictionary,
                    resourceFolder,
                    "",
                    dpi);

                HandleGdPictureStatus("Ocr - OcrPdf - OcrPage", status, -1, inputFile, page);
                if (status != GdPictureStatus.OK)
                {
                    _log.Error($"error occurred on page {page} - error: {gdPicturePdf.GetStat()}");
                }
            }

            // A null output means an in-place update: the result goes to a new temp file and
            // replaces the input only after CloseDocument.
            if (outputFile == null)
            {
                outputFile = Path.GetTempFileName();
                needToReplaceInputFile = true;
            }

            _log.Info("saving file " + outputFile + " ...");
            status = gdPicturePdf.SaveToFile(outputFile, true);

            HandleGdPictureStatus("Ocr - OcrPdf - SaveToFile", status, -1, inputFile);
            if (status != GdPictureStatus.OK)
            {
                _log.Error($"Error on oGdPicturePdf.SaveToFile - status: {status}");
            }

            status = gdPicturePdf.CloseDocument();
            HandleGdPictureStatus("Ocr - OcrPdf - CloseDocument", status, -1, inputFile);

            if (needToReplaceInputFile)
            {
                _log.Info("renaming temp-file to input-file ...");
                try
                {
                    var outputFileInfo = new FileInfo(outputFile);
                    // Path.GetTempFileName creates an empty file, so a length of 0 means the save
                    // wrote nothing. In that case the input is kept and the method returns.
                    if (outputFileInfo.Length == 0)
                    {
                        _log.Error("Error - skipping input file replacing because temp file is 0 bytes ... '" + outputFile + "'");
                        return;
                    }

                    // The delete comes first because File.Move throws when the destination already
                    // exists. An error in either step is caught and logged, and the method still
                    // returns normally.
                    File.Delete(inputFile);
                    File.Move(outputFile, inputFile);
                    _log.Info("done!");
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }
            }
        }
        else
        {
            _log.Error($"Error on oGdPicturePdf.LoadFromFile - status: {status}");
        }
    }

    /// <summary>
    /// Uses the same flow as OcrPdf, but hands the whole page range to OcrPages in one call. The
    /// replace step has no zero-length guard, and a failed OCR status is logged without stopping
    /// the replace, while a failed save skips it.
    /// </summary>
    public void OcrPdfPages(string inputFile, OcrTrainedData tessdataSet, string outputFile = null,
        string pageRange = "*", string dictionary = "deu", int dpi = 300, string charWhiteList = "",
        OcrMode ocrMode = OcrMode.OCR, int timeout = 0, int threadCount = 0)
    {
        _log.Info(
            $"OcrPDF(inputFile: '{inputFile}', tessdataset: {tessdataSet}, outputFile: '{outputFile}', pageRange: '{pageRange}', dictionary: '{dictionary}', dpi: {dpi}, charWhiteList: '{charWhiteList}', ocrMode: '{ocrMode}', timeout: {timeout}, threadCount: {threadCount} )");

        var needToReplaceInputFile = false;

        using var gdPicturePdf = new GdPicturePDF();
        GdPictureStatus status = gdPicturePdf.LoadFromFile(inputFile);
        var resourceFolder = GetResourceFolder(tessdataSet);

        if (status == GdPictureStatus.OK)
        {
            var newOcrMode = GdPictureEnumHelper.ConvertOcrMode(ocrMode, OCRMode.OCR);

            // The handlers are attached only for the OcrPages call and removed right after it, so
            // the PDF object holds no reference to them during save and close.
            gdPicturePdf.BeforePageOcr += OnBeforePageOcr;
            gdPicturePdf.OcrPagesProgress += OnOcrPagesProgress;
            gdPicturePdf.OcrPagesDone += OnOcrPagesDone;
            // Reset so that a token stored by an earlier OcrPdfPagesAsync call cannot cancel this
            // run; with None, OnBeforePageOcr never sets cancel.
            _cancellationToken = CancellationToken.None;

            // pageRange is handed to the library unchanged, so its syntax is the library's
            // page-range syntax.
            status = gdPicturePdf.OcrPages(pageRange, 1, dictionary, resourceFolder, charWhiteList, dpi, newOcrMode,
                timeout, true);
            GdPictureLogHelper.LogStatus(_log, status, "OcrPages");

            gdPicturePdf.BeforePageOcr -= OnBeforePageOcr;
            gdPicturePdf.OcrPagesProgress -= OnOcrPagesProgress;
            gdPicturePdf.OcrPagesDone -= OnOcrPagesDone;

            if (outputFile == null)
            {
                outputFile = Path.GetTempFileName();
                needToReplaceInputFile = true;
            }

            _log.Info("saving file " + outputFile + " ...");
            status = gdPicturePdf.SaveToFile(outputFile, true);
            GdPictureLogHelper.LogStatus(_log, status, "SaveToFile");

            gdPicturePdf.CloseDocument();

            if (needToReplaceInputFile && status == GdPictureStatus.OK)
            {
                _log.Info("renaming temp-file to input-file ...");
                try
                {
                    File.Delete(inputFile);
                    File.Move(outputFile, inputFile);
                    _log.Info("done!");
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }
            }
        }
        else
        {
            _log.Error($"Error on oGdPicturePdf.LoadFromFile - status: {status}");
        }
    }

    /// <summary>
    /// Returns true only when OCR and saving succeed and, for an in-place update, the temp file has
    /// replaced the input. A load failure, a failed OCR or save, or an exception during the swap
    /// gives false. The body contains no await, so the work runs on the calling thread and the task
    /// is already complete on return. cancellationToken is checked only before each page, through
    /// OnBeforePageOcr.
    /// </summary>
    public async Task<bool> OcrPdfPagesAsync(string inputFile, OcrTrainedData tessdataSet, string outputFile = null,
        string pageRange = "*", string dictionary = "deu", int dpi = 300, string charWhiteList = "",
        OcrMode ocrMode = OcrMode.OCR, int timeout = 0, int threadCount = 0, CancellationToken cancellationToken = default)
    {
        _log.Info(
            $"OcrPDF(inputFile: '{inputFile}', tessdataset: {tessdataSet}, outputFile: '{outputFile}', pageRange: '{pageRange}', dictionary: '{dictionary}', dpi: {dpi}, charWhiteList: '{charWhiteList}', ocrMode: '{ocrMode}', timeout: {timeout}, threadCount: {threadCount} )");

        var needToReplaceInputFile = false;
        bool success = false;
        // Stored before loading so that OnBeforePageOcr can read it while OcrPages runs.
        _cancellationToken = cancellationToken;

        using var gdPicturePdf = new GdPicturePDF();
        GdPictureStatus status = gdPicturePdf.LoadFromFile(inputFile);
        var resourceFolder = GetResourceFolder(tessdataSet);

        if (status == GdPictureStatus.OK)
        {
            var newOcrMode = GdPictureEnumHelper.ConvertOcrMode(ocrMode, OCRMode.OCR);

            gdPicturePdf.BeforePageOcr += OnBeforePageOcr;
            gdPicturePdf.OcrPagesProgress += OnOcrPagesProgress;
            gdPicturePdf.OcrPagesDone += OnOcrPagesDone;

            status = gdPicturePdf.OcrPages(pageRange, threadCount, dictionary, resourceFolder, charWhiteList, dpi, newOcrMode,
                timeout, true);
            GdPictureLogHelper.LogStatus(_log, status, "OcrPages");

            gdPicturePdf.BeforePageOcr -= OnBeforePageOcr;
            gdPicturePdf.OcrPagesProgress -= OnOcrPagesProgress;
            gdPicturePdf.OcrPagesDone -= OnOcrPagesDone;

            // Any non-OK status ends the method with false before a file is written, so the input
            // stays untouched.
            if (status != GdPictureStatus.OK)
            {
                _log.Error($"OcrPages failed with status: {status} for file: {inputFile}");
                gdPicturePdf.CloseDocument();
                return false;
            }

            if (outputFile == null)
            {
                outputFile = Path.GetTempFileName();
                needToReplaceInputFile = true;
            }

            _log.Info("saving file " + outputFile + " ...");
            status = gdPicturePdf.SaveToFile(outputFile, true);
            GdPictureLogHelper.LogStatus(_log, status, "SaveToFile");

            // A failed save returns before the swap, so the input file is never deleted for an
            // output that was not written.
            if (status != GdPictureStatus.OK)
            {
                _log.Error($"SaveToFile failed with status: {status} for file: {outputFile}");
                gdPicturePdf.CloseDocument();
                return false;
            }

            // success is set before the swap, so only a failed delete or move can turn it back to
            // false.
            success = true;
            gdPicturePdf.CloseDocument();

            if (needToReplaceInputFile)
            {
                _log.Info("renaming temp-file to input-file ...");
                try
                {
                    File.Delete(inputFile);
                    File.Move(outputFile, inputFile);
                    _log.Info("done!");
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                    success = false;
                }
            }
        }
        else
        {
            _log.Error($"Error on oGdPicturePdf.LoadFromFile - status: {status}");
        }

        return success;
    }

    /// <summary>
    /// Runs before each page is recognised. Setting the ref cancel flag to true asks GdPicture to
    /// stop the current OcrPages run.
    /// </summary>
    private void OnBeforePageOcr(int pageNo, ref bool cancel)
    {
        _log.Verbose($"OnBeforePageOcr( pageNo: {pageNo} )", VerbosityLevel.Debug5);

        if (_cancellationToken.IsCancellationRequested)
        {
            _log.Info($"Cancellation requested before page {pageNo} — aborting OCR");
            cancel = true;
        }
    }

    /// <summary>
    /// Only logs at Debug5 verbosity and never sets cancel, so cancellation depends on
    /// OnBeforePageOcr alone.
    /// </summary>
    private void OnOcrPagesProgress(GdPictureStatus status, int pageNo, int processed, int count, ref bool cancel)
    {
        _log.Verbose($"OnBeforePageOcr( status: '{status}', pageNo: {pageNo}, processed: {processed}, count: {count} )", VerbosityLevel.Debug5);
    }

    /// <summary>
    /// Only logs the final status; the callers read the same outcome from the return value of
    /// OcrPages.
    /// </summary>
    private void OnOcrPagesDone(GdPictureStatus status)
    {
        _log.Verbose($"OnOcrPagesDone( status: '{status}' )", VerbosityLevel.Debug5);
    }

    /// <summary>
    /// Reads the text already present in a PDF's pages and runs no OCR. A pageNr above 0 returns
    /// that page only. A pageNr of 0 or the default -1 joins all pages with no separator, so pages
    /// "ab" and "cd" give "abcd". Load or page-count failures throw, while per-page failures yield
    /// empty or partial text.
    /// </summary>
    public string GetText(string inputFile, int pageNr = -1)
    {
        var ocrText = new StringBuilder();

        using var gdPicturePdf = new GdPicturePDF();
        var status = gdPicturePdf.LoadFromFile(inputFile);
        if (status != GdPictureStatus.OK)
        {
            throw new Exception("GdPicturePDF.LoadFromFile failed for file: " + inputFile);
        }

        var numPageCount = gdPicturePdf.GetPageCount();
        status = gdPicturePdf.GetStat();
        if (status != GdPictureStatus.OK)
        {
            throw new Exception("GdPicturePDF.GetPageCount failed for file: " + inputFile);
        }

        // A page number above the page count is not checked here. GetTextOfPage then logs the
        // SelectPage failure and adds an empty string.
        if (pageNr > 0)
        {
            var pageText = GetTextOfPage(gdPicturePdf, pageNr);
            ocrText.Append(pageText);
        }
        else
        {
            for (var page = 1; page <= numPageCount; page++)
            {
                var pageText = GetTextOfPage(gdPicturePdf, page);
                ocrText.Append(pageText);
            }
        }

        return ocrText.ToString();
    }

    /// <summary>
    /// Returns an empty string when the page cannot be selected. When GetPageText reports a
    /// failure, the error is logged and whatever it returned is still passed on.
    /// </summary>
    private string GetTextOfPage(GdPicturePDF gdPicturePdf, int pageNr)
    {
        var pageText = string.Empty;

        var status = gdPicturePdf.SelectPage(pageNr);
        if (status == GdPictureStatus.OK)
        {
            pageText = gdPicturePdf.GetPageText();
            status = gdPicturePdf.GetStat();

            if (status != GdPictureStatus.OK)
            {
                _log.Error($"GdPicturePDF.GetPageText failed with the status: {status}");
            }
        }
        else
        {
            _log.Error($"GdPicturePDF.SelectPage failed with the status: {status}");
        }

        return pageText;
    }

    /// <summary>
    /// Works on an image the caller already loaded. The image is not released here, so ownership of
    /// imageId stays with the caller. Languages and mode are converted to GdPicture types before
    /// GetOcr runs.
    /// </summary>
    public string ExtractOcr(int imageId, OcrTrainedData ocrTrainedData, string characterSet,
        List<OcrLanguage> ocrLanguages, OcrMode ocrMode, int ocrTimeout)
    {
        _log.FileProcessing("ExtractOcr()");
        return GetOcr(imageId, ocrTrainedData, characterSet, GetOcrLanguages(ocrLanguages), GdPictureEnumHelper.ConvertOcrMode(ocrMode), ocrTimeout).ToString();
    }

    /// <summary>
    /// Takes GdPicture's OCRMode directly, unlike the other entry points. The image is created from
    /// the file, recognised by GetOcr and then released. An image that fails to load gives an empty
    /// builder.
    /// </summary>
    public StringBuilder ExtractOcrFromFile(string filePath, OcrTrainedData tessDataSet, string characterSet = "",
        List<OcrLanguage> ocrLanguages = null, OCRMode ocrMode = OCRMode.OCR, int ocrTimeout = 0)
    {
        _log.FileProcessing($"ExtractOcrFromFile(filePath: '{filePath}')");

        var tempText = new StringBuilder();

        using var gdPictureImaging = new GdPictureImaging();
        int imageId = gdPictureImaging.CreateGdPictureImageFromFile(filePath);
        GdPictureStatus status = gdPictureImaging.GetStat();
        HandleGdPictureStatus("Ocr - ExtractOcrFromFile - CreateGdPictureImageFromFile", status, -1, filePath);
        if (status != GdPictureStatus.OK)
        {
            return tempText;
        }

        tempText = GetOcr(imageId, tessDataSet, characterSet, GetOcrLanguages(ocrLanguages), ocrMode, ocrTimeout);

        status = gdPictureImaging.ReleaseGdPictureImage(imageId);
        HandleGdPictureStatus("Ocr - ExtractOcrFromFile - ReleaseGdPictureImage", status,
            imageId, filePath);

        gdPictureImaging.Dispose();

        return tempText;
    }

    /// <summary>
    /// Returns one builder per page in page order, so index i holds page i+1, and a page whose OCR
    /// failed keeps an empty builder. Pages are selected only for multipage TIFFs. A bad status
    /// after that step throws out of the method, while SetImage and RunOCR errors are caught and
    /// logged for each page.
    /// </summary>
    public List<StringBuilder> ExtractOcrFromFileMulti(string filePath, OcrTrainedData tessdataSet, string characterSet = "", List<OcrLanguage>? ocrLanguages = null,
        OcrMode ocrMode = OcrMode.OCR, int ocrTimeout = 0)
    {
        _log.Info($"ExtractOcrFromFile(filePath: '{filePath}')");

        List<StringBuilder> ocrPages = [];

        using var gdPictureImaging = new GdPictureImaging();
        int imageId = gdPictureImaging.CreateGdPictureImageFromFile(filePath);
        int numPages = gdPictureImaging.GetPageCount(imageId);
        for (int pageNo = 1; pageNo <= numPages; pageNo++)
        {
            if (gdPictureImaging.TiffIsMultiPage(imageId))
            {
                gdPictureImaging.TiffSelectPage(imageId, pageNo);
            }
            if (gdPictureImaging.GetStat() != GdPictureStatus.OK)
            {
                throw new Exception($"gdPicture status from 'CreateGdPictureImageFromFile' returned {gdPictureImaging.GetStat()}");
            }

            var ocrPageContent = new StringBuilder();
            // A new engine is created and configured for each page and disposed at the end of that
            // iteration by the using declaration.
            using var gdPictureOCR = new GdPictureOCR();
            gdPictureOCR.ResourceFolder = GetResourceFolder(tessdataSet);
            gdPictureOCR.CharacterSet = characterSet;

            foreach (OCRLanguage ocrLanguage in GetOcrLanguages(ocrLanguages))
            {
                gdPictureOCR.AddLanguage(ocrLanguage);
            }

            gdPictureOCR.OCRMode = GdPictureEnumHelper.ConvertOcrMode(ocrMode);
            gdPictureOCR.Timeout = ocrTimeout;

            try
            {
                GdPictureStatus status = gdPictureOCR.SetImage(imageId);
                if (status == GdPictureStatus.OK)
                {
                    string ocrResultId = gdPictureOCR.RunOCR();
                    GdPictureStatus status2 = gdPictureOCR.GetStat();
                    if (status2 == GdPictureStatus.OK)
                    {
                        string ocrPageText = gdPictureOCR.GetOCRResultText(ocrResultId);
                        if (gdPictureOCR.GetStat() == GdPictureStatus.OK)
                        {
                            ocrPageContent.Append(ocrPageText);
                        }
                        else
                        {
                            _log.Warn($"gdPicture status from 'GetOCRResultText' returned {status2}");
                        }
                    }
                    else
                    {
                        throw new Exception($"gdPicture status from 'RunOCR' returned {status2}");
                    }
                    // Reached only when RunOCR succeeded, because the throws above skip the
                    // release.
                    gdPictureOCR.ReleaseOCRResult(ocrResultId);
                }
                else
                {
                    throw new Exception($"gdPicture status from 'SetImage' returned {status}");
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }

            // Added after the try block so that a failed page still keeps its slot in the list.
            ocrPages.Add(ocrPageContent);
        }

        gdPictureImaging.ReleaseGdPictureImage(imageId);
        gdPictureImaging.Dispose();

        return ocrPages;
    }

    /// <summary>
    /// Shared by ExtractOcr and ExtractOcrFromFile. It configures a disposable engine, runs one
    /// recognition on imageId and returns its text, or an empty builder when SetImage fails. An
    /// exception is logged, and the method returns whatever text was appended before it.
    /// </summary>
    private StringBuilder GetOcr(int imageId, OcrTrainedData tessdataSet, string characterSet,
        List<OCRLanguage> ocrLanguages, OCRMode ocrMode, int ocrTimeout)
    {
        var tempText = new StringBuilder();

        using var gdPictureOCR = new GdPictureOCR();
        gdPictureOCR.ResourceFolder = GetResourceFolder(tessdataSet);
        gdPictureOCR.CharacterSet = characterSet;

        foreach (OCRLanguage ocrLanguage in ocrLanguages)
        {
            gdPictureOCR.AddLanguage(ocrLanguage);
        }

        gdPictureOCR.OCRMode = ocrMode;
        gdPictureOCR.Timeout = ocrTimeout;

        try
        {
            GdPictureStatus status = gdPictureOCR.SetImage(imageId);
            HandleGdPictureStatus("Ocr - GetOcr - SetImage", status, imageId);

            if (status != GdPictureStatus.OK)
            {
                return tempText;
            }

            string ocrResultId = gdPictureOCR.RunOCR();
            GdPictureStatus status2 = gdPictureOCR.GetStat();
            HandleGdPictureStatus("Ocr - GetOcr - RunOCR", status2, imageId);

            if (status2 == GdPictureStatus.OK)
            {
                string text = gdPictureOCR.GetOCRResultText(ocrResultId);
                GdPictureStatus status3 = gdPictureOCR.GetStat();
                HandleGdPictureStatus("Ocr - GetOcr - GetOCRResultText", status3, imageId);

                if (status3 == GdPictureStatus.OK)
                {
                    tempText.Append(text);
                }
            }

            // Released whenever RunOCR produced an id, including when it reported a failure, so
            // the engine holds no result after the call.
            if (!string.IsNullOrEmpty(ocrResultId))
            {
                GdPictureStatus status3 = gdPictureOCR.ReleaseOCRResult(ocrResultId);
                HandleGdPictureStatus("Ocr - GetOcr - ReleaseOCRResult", status3, imageId);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        return tempText;
    }

    /// <summary>
    /// Resolves the trained-data folder under the application base directory. Any enum value not
    /// listed falls back to the "evdanor" folder. The folder is not checked to exist.
    /// </summary>
    public static string GetResourceFolder(OcrTrainedData tessdataSet = default)
    {
        // For example, TessdataFast resolves to the base directory followed by Resources,
        // OCR-traineddata and tessdata_fast.
        var selectedResources = tessdataSet switch
        {
            OcrTrainedData.Tessdata => "tessdata",
            OcrTrainedData.TessdataBest => "tessdata_best",
            OcrTrainedData.TessdataFast => "tessdata_fast",
            _ => "evdanor",
        };

        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources", "OCR-traineddata", selectedResources);
    }

    /// <summary>
    /// Maps project languages to GdPicture languages, keeping their order and any duplicates. A
    /// null or empty list becomes the single default LatinLettersAndNumbers, so the engine always
    /// gets at least one language.
    /// </summary>
    private static List<OCRLanguage> GetOcrLanguages(List<OcrLanguage> ocrLanguages = null)
    {
        var gdLanguages = new List<OCRLanguage>();

        if (ocrLanguages == null || ocrLanguages.Count == 0)
        {
            ocrLanguages = [OcrLanguage.LatinLettersAndNumbers];
        }

        foreach (OcrLanguage ocrLanguage in ocrLanguages)
        {
            gdLanguages.Add(GdPictureEnumHelper.ConvertOcrLanguage(ocrLanguage));
        }

        return gdLanguages;
    }
}
