/*
 * Answers one question about a PDF, its page count, through GdPicture; every other query throws
 * NotSupportedException. GetPageCount opens the file into the shared field, reads the count and
 * disposes the document again. Dispose releases that field when it was set.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using System;

namespace Evdanor.ImageProcessing;

public class PdfIdentifier : IDocumentIdentifier, IDisposable
{
    private readonly ILogger _log;
    /// <summary>
    /// Set by OpenGdPicturePdf and used by GetPageCount, ReleaseAll and Dispose; it stays null
    /// until the first open.
    /// </summary>
    private GdPicturePDF _gdPicturePdf;

    public PdfIdentifier(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public int GetBitDepth(string imageFile)
    {
        throw new NotSupportedException();
    }

    public int GetHeight(string imageFile)
    {
        throw new NotSupportedException();
    }

    public ImageColorSpace GetImageColorSpace(string imageFile)
    {
        throw new NotSupportedException();
    }

    public DocumentFormat GetImageFormat(string imageFile)
    {
        throw new NotSupportedException();
    }

    public int GetPageCount(string imageFile)
    {
        _log.Info("GetPageCount");

        // Returns 0 when opening throws. Otherwise the document is released before the count is
        // returned.
        if (OpenGdPicturePdf(imageFile))
        {
            var result = _gdPicturePdf.GetPageCount();
            ReleaseAll();
            return result;
        }
        else
        {
            return 0;
        }

    }

    public int GetWidth(string imageFile)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// Creates a new document in the field on every call. An exception during construction or
    /// loading is logged and reported as false.
    /// </summary>
    private bool OpenGdPicturePdf(string imageFile)
    {
        try
        {
            _gdPicturePdf = new GdPicturePDF();

            var status = _gdPicturePdf.LoadFromFile(imageFile, true);
            GdPictureLogHelper.LogStatus(_log, status, "GdPicturePDF.LoadFromFile", logOnlyFailed: true);
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }

        return true;
    }

    private void ReleaseAll()
    {
        _gdPicturePdf.Dispose();
        GdPictureLogHelper.LogStatus(_log, _gdPicturePdf.GetStat(), "GdPicturePDF.Dispose", logOnlyFailed: true);
    }

    /// <summary>
    /// Dispose releases only when a document was opened. If GetPageCount never ran, the field is null.
    /// </summary>
    public void Dispose()
    {
        if (_gdPicturePdf != null)
        {
            ReleaseAll();
        }
    }
}
