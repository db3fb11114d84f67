/*
 * Compresses PDF files with GdPicture in two alternative ways. PdfProcessReduce hands the whole
 * file to a fresh GdPicturePDFReducer and copies onto it only the options set in
 * PdfReducerConfiguration. PdfProcessHyperCompressionMrc opens the PDF itself and applies the
 * options set in PdfHyperCompressionConfiguration. It then re-encodes with MRC the image of each
 * page reported as an image, and saves the result. Both methods return false and log the GdPicture
 * status on failure. Both read their configuration at call time, after the constructor has run
 * InitGdPicture with the logger.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

public class FileCompressor : GdPictureInit, IFileCompressor
{
    private readonly ILogger _log;

    /// <summary>
    /// Any property left null keeps the reducer's own default, because only non-null values are
    /// copied in PdfProcessReduce.
    /// </summary>
    public PdfReducerConfiguration PdfReducerConfiguration { get; set; } = new();
    /// <summary>
    /// Read only by PdfProcessHyperCompressionMrc; null properties leave the loaded document's
    /// setting untouched.
    /// </summary>
    public PdfHyperCompressionConfiguration PdfHyperCompressionConfiguration { get; set; } = new();

    /// <summary>
    /// Throws when logger is null, before InitGdPicture runs, so any constructed instance has a
    /// logger.
    /// </summary>
    public FileCompressor(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        InitGdPicture(_log);
    }

    /// <summary>
    /// Builds a new reducer on every call, so settings reach it only through
    /// PdfReducerConfiguration; returns true only when ProcessDocument reports OK.
    /// </summary>
    public bool PdfProcessReduce(string inputFile, string outputFile)
    {
        _log.Info("ReducePdf");
        GdPicturePDFReducer gdPicturePdfReducer = new();

        // Each block below follows the same rule: a null option is skipped, so a fresh
        // PdfReducerConfiguration changes nothing and the reducer runs with its defaults.
        if (PdfReducerConfiguration.Author is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.Author = PdfReducerConfiguration.Author;
        }

        if (PdfReducerConfiguration.Producer is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.Producer = PdfReducerConfiguration.Producer;
        }

        if (PdfReducerConfiguration.ProducerName is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.ProducerName = PdfReducerConfiguration.ProducerName;
        }

        if (PdfReducerConfiguration.Title is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.Title = PdfReducerConfiguration.Title;
        }

        if (PdfReducerConfiguration.OutputFormat is not null)
        {
            // Value is read only after the null check, which keeps it from throwing on an unset
            // option.
            gdPicturePdfReducer.PDFReducerConfiguration.OutputFormat = PdfReducerConfiguration.OutputFormat.Value;
        }

        if (PdfReducerConfiguration.EnableMrc is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.EnableMRC = PdfReducerConfiguration.EnableMrc.Value;
        }

        if (PdfReducerConfiguration.DownscaleResolutionMrc is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.DownscaleResolutionMRC =
                PdfReducerConfiguration.DownscaleResolutionMrc.Value;
        }

        if (PdfReducerConfiguration.PreserveSmoothing is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.PreserveSmoothing =
                PdfReducerConfiguration.PreserveSmoothing.Value;
        }

        if (PdfReducerConfiguration.EnableCharRepair is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.EnableCharRepair =
                PdfReducerConfiguration.EnableCharRepair.Value;
        }

        if (PdfReducerConfiguration.RecompressImages is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RecompressImages =
                PdfReducerConfiguration.RecompressImages.Value;
        }

        if (PdfReducerConfiguration.ImageQuality is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.ImageQuality = PdfReducerConfiguration.ImageQuality.Value;
        }

        if (PdfReducerConfiguration.EnableColorDetection is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.EnableColorDetection =
                PdfReducerConfiguration.EnableColorDetection.Value;
        }

        if (PdfReducerConfiguration.EnableJpeg2000 is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.EnableJPEG2000 = PdfReducerConfiguration.EnableJpeg2000.Value;
        }

        if (PdfReducerConfiguration.EnableJbig2 is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.EnableJBIG2 = PdfReducerConfiguration.EnableJbig2.Value;
        }

        if (PdfReducerConfiguration.Jbig2PmsThreshold is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.JBIG2PMSThreshold =
                PdfReducerConfiguration.Jbig2PmsThreshold.Value;
        }

        if (PdfReducerConfiguration.DownscaleImages is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.DownscaleImages = PdfReducerConfiguration.DownscaleImages.Value;
        }

        if (PdfReducerConfiguration.DownscaleResolution is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.DownscaleResolution =
                PdfReducerConfiguration.DownscaleResolution.Value;
        }

        if (PdfReducerConfiguration.RemoveAnnotations is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveAnnotations = PdfReducerConfiguration.RemoveAnnotations.Value;
        }

        if (PdfReducerConfiguration.RemoveBlankPages is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveBlankPages = PdfReducerConfiguration.RemoveBlankPages.Value;
        }

        if (PdfReducerConfiguration.RemoveBookmarks is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveBookmarks = PdfReducerConfiguration.RemoveBookmarks.Value;
        }

        if (PdfReducerConfiguration.RemoveEmbeddedFiles is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveEmbeddedFiles = PdfReducerConfiguration.RemoveEmbeddedFiles.Value;
        }

        if (PdfReducerConfiguration.RemoveFormFields is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveFormFields = PdfReducerConfiguration.RemoveFormFields.Value;
        }

        if (PdfReducerConfiguration.RemoveHyperlinks is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveHyperlinks = PdfReducerConfiguration.RemoveHyperlinks.Value;
        }

        if (PdfReducerConfiguration.RemoveJavaScript is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveJavaScript = PdfReducerConfiguration.RemoveJavaScript.Value;
        }

        if (PdfReducerConfiguration.RemoveMetadata is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemoveMetadata = PdfReducerConfiguration.RemoveMetadata.Value;
        }

        if (PdfReducerConfiguration.RemovePageThumbnails is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemovePageThumbnails =
                PdfReducerConfiguration.RemovePageThumbnails.Value;
        }

        if (PdfReducerConfiguration.RemovePagePieceInfo is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.RemovePagePieceInfo =
                PdfReducerConfiguration.RemovePagePieceInfo.Value;
        }

        if (PdfReducerConfiguration.PackFonts is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.PackFonts = PdfReducerConfiguration.PackFonts.Value;
        }

        if (PdfReducerConfiguration.PackDocument is not null)
        {
            gdPicturePdfReducer.PDFReducerConfiguration.PackDocument = PdfReducerConfiguration.PackDocument.Value;
        }

        // Reads inputFile and writes outputFile in one call; options assigned after this point
        // have no effect on this run.
        GdPictureStatus status = gdPicturePdfReducer.ProcessDocument(inputFile, outputFile);
        if (status is GdPictureStatus.OK)
        {
            return true;
        }
        
        // The logged text comes from GetReducerStat rather than from the returned status.
        _log.Error($"The compression failed. Error: {gdPicturePdfReducer.GetReducerStat().ToString()}");
        return false;
    }

    /// <summary>
    /// Returns true only when the document loads, no page step fails, saving succeeds and
    /// outputFile exists afterwards.
    /// </summary>
    public bool PdfProcessHyperCompressionMrc(string inputFile, string outputFile)
    {
        _log.Info($"PdfProcessHyperCompressionMrc( inputFile: '{inputFile}', outputFile: '{outputFile}' )");
        using GdPicturePDF gdPicturePdf = new();
        
        // Nothing else runs unless loading succeeds; a failed load goes straight to the final else
        // branch.
        GdPictureStatus status = gdPicturePdf.LoadFromFile(inputFile, false);
        if (status == GdPictureStatus.OK)
        {
            // These options are set on the loaded document before any page is re-encoded, so they
            // are in place for every ReplaceImageMRC call below.
            if (PdfHyperCompressionConfiguration.MrcImageBackgroundResolution != null)
            {
                // The float cast unwraps the nullable value; the null check above keeps it from
                // throwing.
                gdPicturePdf.SetMRCImageBackgroundResolution((float)PdfHyperCompressionConfiguration.MrcImageBackgroundResolution);
            }
            if (PdfHyperCompressionConfiguration.MrcCPreserveSmoothing != null)
            {
                gdPicturePdf.SetMRCPreserveSmoothing(PdfHyperCompressionConfiguration.MrcCPreserveSmoothing.Value);
            }

            if (PdfHyperCompressionConfiguration.CompressionForBitonalImage != null)
            {
                gdPicturePdf.SetCompressionForBitonalImage(PdfHyperCompressionConfiguration.CompressionForBitonalImage.Value);
            }
            
            if (PdfHyperCompressionConfiguration.CompressionForColorImage != null)
            {
                gdPicturePdf.SetCompressionForColorImage(PdfHyperCompressionConfiguration.CompressionForColorImage.Value);
            }
            
            if (PdfHyperCompressionConfiguration.Jpeg2000Quality != null)
            {
                gdPicturePdf.SetJpeg2000Quality(PdfHyperCompressionConfiguration.Jpeg2000Quality.Value);
            }
            
            
            // Value-returning calls are followed by GetStat to learn whether they succeeded; a
            // failed page count leaves status non-OK, so the loop below does not run at all.
            int num = gdPicturePdf.GetPageCount();
            status = gdPicturePdf.GetStat();
            // Pages are numbered from 1 to num inclusive, and the loop stops at the first non-OK
            // status: for 5 pages with a failure on page 3, pages 4 and 5 are never visited and
            // the method returns false.
            for (int i = 1; i <= num && status == GdPictureStatus.OK; ++i)
            {
                status = gdPicturePdf.SelectPage(i);
                if (status == GdPictureStatus.OK)
                {
                    // Pages that IsPageImage does not report as images are skipped with status
                    // still OK, so a PDF with no such pages is just saved again.
                    bool flag = gdPicturePdf.IsPageImage(true);
                    status = gdPicturePdf.GetStat();
                    if (status == GdPictureStatus.OK)
                    {
                        if (flag)
                        {
                            // ExtractPageImage counts from 1 and GetPageImageResName from 0, so
                            // both address the first image on the page: the extracted bitmap is
                            // the new content and the resource name says which embedded image it
                            // replaces.
                            int imageId = gdPicturePdf.ExtractPageImage(1);
                            status = gdPicturePdf.GetStat();
                            if (status == GdPictureStatus.OK)
                            {
                                string resourceName = gdPicturePdf.GetPageImageResName(0);
                                status = gdPicturePdf.GetStat();
                                if (status == GdPictureStatus.OK)
                                {
                                    status = gdPicturePdf.ReplaceImageMRC(resourceName, imageId);
                                    // Released right after ReplaceImageMRC whether or not it
                                    // succeeded, so page images do not pile up across a long
                                    // document.
                                    GdPictureDocumentUtilities.DisposeImage(imageId);
                                }
                            }
                        }
                    }
                }
            }
            // status is OK here only if every visited page was either skipped or replaced without
            // error.
            if (status == GdPictureStatus.OK)
            {
                // A save failure gets its own message, distinct from a page failure.
                status = gdPicturePdf.SaveToFile(outputFile, true);
                if (status != GdPictureStatus.OK)
                {
                    _log.Error($"file can't be saved. Status: {status.ToString()}");
                    return false;
                }
            }
            else
            {
                _log.Error($"NOT successfully. Status: {status.ToString()}");
                return false;
            }
        }
        else
        {
            _log.Error($"file can't be loaded. Status: {status.ToString()}");
            return false;
        }
        
        // Even after an OK save, success also requires outputFile to exist on disk.
        if (File.Exists(outputFile))
        {
            return true;
        }
        
        _log.Error("output file does not exist!");
        
        return false;
    }
}
