/*
 * Answers questions about an image or PDF file, such as bit depth, size, colour space, format and
 * page count, by picking a concrete identifier from the file extension and forwarding the call to
 * it. Every public method first calls OpenFile, which replaces _documentIdentifier with a new
 * PdfIdentifier or ImageIdentifier. The forwarded call therefore always goes to an identifier
 * chosen for that same path, and nothing is kept between calls.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

public class DocumentIdentifier : IDocumentIdentifier
{
    private readonly ILogger _log;
    private IDocumentIdentifier? _documentIdentifier;

    public DocumentIdentifier(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public int GetBitDepth(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetBitDepth(imageFile);
    }

    public int GetHeight(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetHeight(imageFile);
    }

    public ImageColorSpace GetImageColorSpace(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetImageColorSpace(imageFile);
    }

    public DocumentFormat GetImageFormat(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetImageFormat(imageFile);
    }

    public int GetPageCount(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetPageCount(imageFile);
    }

    public int GetWidth(string imageFile)
    {
        _log.Info();
        OpenFile(imageFile);
        return _documentIdentifier!.GetWidth(imageFile);
    }

    private void OpenFile(string imageFile)
    {
        // The comparison is exact and case-sensitive: "scan.pdf" goes to PdfIdentifier, while
        // "scan.PDF" or "scan.tif" go to ImageIdentifier.
        if (Path.GetExtension(imageFile) == ".pdf")
        {
            _documentIdentifier = new PdfIdentifier(_log);
        }
        else
        {
            _documentIdentifier = new ImageIdentifier(_log);
        }
    }

    public void Dispose()
    {
    }
}
