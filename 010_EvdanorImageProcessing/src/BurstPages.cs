/*
 * Splits documents into per-page files in two ways. Burst writes each page of a PDF as its own
 * single-page PDF, page 1 into one folder and the rest into another, and throws on the first
 * failure. CreatePagesFromInputFile(s) turn a PDF, rendered at the given dpi, or any other image
 * file into JPEG files. They apply a color mode through ColorModeHelper and return the paths that
 * were saved, skipping failures instead of throwing. Both constructors set up GdPicture through
 * the inherited InitGdPicture, one of them with a license mode, before any method can run.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing;

/// <summary>
/// Burst PDF file into single pages
/// </summary>
public class BurstPages : GdPictureInit, IBurstPages
{
    /// <summary>
    /// JPEG quality passed to SaveAsJPEG for every page image these methods write.
    /// </summary>
    private const int CACHE_FILE_JPG_QUALITY = 90;

    private readonly ILogger _log;
    /// <summary>
    /// Built in each constructor from the same logger; applies the requested ColorMode to an image
    /// before it is saved as JPEG.
    /// </summary>
    private readonly IColorModeHelper _colorModeHelper;

    public BurstPages(ILogger logger)
    {
        _log = logger ?? throw new ArgumentNullException("logger");
        _colorModeHelper = new ColorModeHelper(logger);

        InitGdPicture(_log);
    }

    public BurstPages(ILogger logger, LicenseMode licenseMode)
    {
        _log = logger ?? throw new ArgumentNullException("logger");
        _colorModeHelper = new ColorModeHelper(logger);

        InitGdPicture(_log, licenseMode);
    }

    /// <summary>
    /// Split input PDF file into two PDF files, first page and all other pages
    /// </summary>
    /// <param name="inputFile"></param>
    /// <param name="outputFolderFirstPage"></param>
    /// <param name="outputFolderOtherPages"></param>
    /// <exception cref="Exception"></exception>
    public void Burst(string inputFile, string outputFolderFirstPage, string outputFolderOtherPages)
    {
        // Both output folders are created if missing, and CreateDirectory also builds missing
        // parent folders. The two may be the same folder, since page numbers keep the file names
        // apart.
        if (!Directory.Exists(outputFolderFirstPage))
        {
            Directory.CreateDirectory(outputFolderFirstPage);
        }

        if (!Directory.Exists(outputFolderOtherPages))
        {
            Directory.CreateDirectory(outputFolderOtherPages);
        }

        // Only the name and extension of this FileInfo are used, to build the page file names.
        var inputFileName = new FileInfo(inputFile);

        using var gdPicturePdf = new GdPicturePDF();

        // If the PDF fails to load, an exception is thrown.
        if (gdPicturePdf.LoadFromFile(inputFile) == GdPictureStatus.OK)
        {
            int pdfPageCount = gdPicturePdf.GetPageCount();
            if (gdPicturePdf.GetStat() != GdPictureStatus.OK)
            {
                throw new Exception("GdPicturePDF.GetPageCount failed for file: " + inputFile);
            }

            // A PDF with zero pages is treated as an error rather than producing no files.
            if (pdfPageCount == 0)
            {
                throw new Exception("The input PDF document contains no pages: " + inputFile);
            }

            // Pages are numbered from 1. Any select or save failure throws at once, so files
            // already written for earlier pages remain on disk.
            for (int page = 1; page <= pdfPageCount; page++)
            {
                if (gdPicturePdf.SelectPage(page) == GdPictureStatus.OK)
                {
                    // Page 1 goes to the first-page folder and every later page to the other-pages
                    // folder; both are named by GetPageFileName.
                    if(page == 1)
                    {
                        var pageName = GetPageFileName(outputFolderFirstPage, inputFileName, page);
                        if (!SavePdfPage(gdPicturePdf, page, pageName))
                        {
                            throw new Exception($"PDF for page {page} not created - pageName: {pageName}");
                        }
                    }
                    else
                    {
                        var pageName = GetPageFileName(outputFolderOtherPages, inputFileName, page);
                        if (!SavePdfPage(gdPicturePdf, page, pageName))
                        {
                            throw new Exception($"PDF for page {page} not created - pageName: {pageName}");
                        }
                    }
                }
                else
                {
                    throw new Exception($"Could not select page {page} of file: {inputFile}");
                }
            }
        }
        else
        {
            throw new Exception($"GdPicturePDF.LoadFromFile failed ({gdPicturePdf.GetStat()}) for file: {inputFile}");
        }
        gdPicturePdf.Dispose();
    }

    /// <summary>
    /// Create PDF file from PDF page
    /// </summary>
    /// <param name="srcGdPicturePdf"></param>
    /// <param name="pageNo"></param>
    /// <param name="pageFilename"></param>
    /// <returns></returns>
    private bool SavePdfPage(GdPicturePDF srcGdPicturePdf, int pageNo, string pageFilename)
    {
        // Builds a one-page document with the same PDF/A conformance as the source, copies page
        // pageNo into it and writes it to pageFilename. Each step's status is checked. The first
        // non-OK status is logged at Debug level and the method returns false, which Burst turns
        // into an exception.
        using (var page = new GdPicturePDF())
        {
            var pdfConformance = srcGdPicturePdf.GetPDFAConformance();

            // Create new PDF document with dest gdpicturePdf format
            var status = page.NewPDF(pdfConformance);
            if (status != GdPictureStatus.OK)
            {
                _log.Debug($"status NewPDF: {status}");
                return false;
            }

            // Copy the source page to the destination document.
            status = page.ClonePage(srcGdPicturePdf, pageNo);
            if (status != GdPictureStatus.OK)
            {
                _log.Debug($"status ClonePage: {status}");
                return false;
            }

            // Save the destination document.
            status = page.SaveToFile(pageFilename);
            if (status != GdPictureStatus.OK)
            {
                _log.Debug($"status SaveToFile: {status}");
                return false;
            }

            status = page.RemoveUnusedResources();
            if (status != GdPictureStatus.OK)
            {
                _log.Debug($"status RemoveUnusedResources: {status}");
                return false;
            }

            status = page.CloseDocument();
            if (status != GdPictureStatus.OK)
            {
                _log.Debug($"status CloseDocument: {status}");
                return false;
            }
            page.Dispose();
        }

        return true;
    }

    /// <summary>
    /// Builds '&lt;name&gt;__&lt;page&gt;&lt;ext&gt;' in lower case with the page number padded to
    /// four digits: 'Scan.PDF' page 3 in folder out gives out/scan__0003.pdf. Replace removes every
    /// occurrence of the extension text, so 'a.pdf.pdf' also becomes a__0003.pdf.
    /// </summary>
    private string GetPageFileName(string path, FileInfo srcFileNameInfo, int pageNo)
    {
        var dstFileName = srcFileNameInfo.Name.ToLower().Replace(srcFileNameInfo.Extension.ToLower(),"");

        var dstFileBaseName = $"{dstFileName}__{pageNo:0000}";

        dstFileBaseName += srcFileNameInfo.Extension.ToLower();
        return Path.Combine(path, dstFileBaseName);
    }

    /// <summary>
    /// Processes files in list order and concatenates their page paths. A file that yields no pages
    /// adds nothing, and an empty list returns an empty list.
    /// </summary>
    public List<string> CreatePagesFromInputFiles(List<string> files, string outputPath, float dpi = 300f, ColorMode colorMode = ColorMode.Color)
    {
        var returnList = new List<string>();
        foreach (var file in files)
        {
            var destFile = CreatePagesFromInputFile(file, outputPath, dpi, colorMode);
            returnList.AddRange(destFile);
        }

        return returnList;
    }

    public List<string> CreatePagesFromInputFile(string file, string outputPath, float dpi = 300f, ColorMode colorMode = ColorMode.Color)
    {
        _log.Twain($"CreatePagesFromInputFile( file: '{file}' )");

        // Only a '.pdf' extension, in any letter case, is rendered page by page. Every other file
        // is loaded as an image, and dpi is not used for it.
        if (Path.GetExtension(file).ToLower() == ".pdf")
        {
            return CreatePagesFromPdf(file, outputPath, dpi, colorMode);
        }
        else
        {
            return CreatePagesFromFile(file, outputPath, colorMode);
        }
    }

    /// <summary>
    /// Renders each PDF page to an image at dpi, applies the color mode and saves it as JPEG into
    /// outputPath. Pages that fail to render or save are skipped, so the returned list can be
    /// shorter than the page count and holds only files that were written. A load failure logs an
    /// error and returns an empty list.
    /// </summary>
    private List<string> CreatePagesFromPdf(string file, string outputPath, float dpi = 300f, ColorMode colorMode = ColorMode.Color)
    {
        var returnList = new List<string>();
        using (GdPicturePDF pdf = new GdPicturePDF())
        {
            var status = pdf.LoadFromFile(file);
            if (status != GdPictureStatus.OK)
            {
                _log.Error($"status CreateGdPictureImageFromFile: {status}");
                return returnList;
            }

            for (var page = 1; page <= pdf.GetPageCount(); page++)
            {
                pdf.SelectPage(page);
                var imageId = pdf.RenderPageToGdPictureImage(dpi, true);
                if (pdf.GetStat() == GdPictureStatus.OK)
                {
                    using (var imageProcessing = new GdPictureImaging())
                    {
                        _colorModeHelper.SetColorMode(imageProcessing, imageId, colorMode);

                        var destFile = CreateFileName(outputPath, page);
                        var saveStatus = imageProcessing.SaveAsJPEG(imageId, destFile, CACHE_FILE_JPG_QUALITY);
                        // The rendered image is released right after saving, whether or not the
                        // save worked, so each page's image is freed before the next page is
                        // rendered.
                        imageProcessing.ReleaseGdPictureImage(imageId);
                        if(saveStatus == GdPictureStatus.OK)
                        {
                            returnList.Add(destFile);
                        }
                    }
                }
            }
        }

        return returnList;
    }

    /// <summary>
    /// Loads a non-PDF file as a single image and writes it as page 0001. A load failure logs an
    /// error and returns an empty list.
    /// </summary>
    private List<string> CreatePagesFromFile(string file, string outputPath, ColorMode colorMode = ColorMode.Color)
    {
        var returnList = new List<string>();
        using (GdPictureImaging gdPictureImaging = new GdPictureImaging())
        {
            var imageId = gdPictureImaging.CreateGdPictureImageFromFile(file, true);
            var status = gdPictureImaging.GetStat();
            if (status != GdPictureStatus.OK)
            {
                _log.Error($"status CreateGdPictureImageFromFile: {status}");
                return returnList;
            }

            _colorModeHelper.SetColorMode(gdPictureImaging, imageId, colorMode);

            var destFile = CreateFileName(outputPath, 1);
            var saveStatus = gdPictureImaging.SaveAsJPEG(imageId, destFile, CACHE_FILE_JPG_QUALITY);
            _log.Result(saveStatus == GdPictureStatus.OK, "SaveAsJPEG");
            gdPictureImaging.ReleaseGdPictureImage(imageId);

            if(saveStatus == GdPictureStatus.OK)
            {
                returnList.Add(destFile);
            }
        }

        return returnList;
    }

    /// <summary>
    /// Names a page '&lt;index padded to four digits&gt;_&lt;new GUID&gt;.jpg', for example
    /// 0003_&lt;guid&gt;.jpg for page 3. The GUID keeps repeated runs and several input files from
    /// overwriting each other in one folder. As a result, sorting file names only groups pages by
    /// number; the returned list keeps the input order.
    /// </summary>
    private string CreateFileName(string path, int index)
    {
        return Path.Combine(path, $"{index:0000}_{Guid.NewGuid()}.jpg");
    }
}
