/*
 * Covers a barcode on an image by drawing a filled rectangle over its corner points, then saves
 * the result to a file. The three public RemoveBarcode overloads differ only in where the image
 * comes from: a file, a caller's GdPictureImaging with an image id, or an image id with a new
 * GdPictureImaging. Each turns the BarcodePosition into a rectangle using RectangleMargin. It then
 * hands that rectangle to the private overload, which draws, saves by output extension and
 * releases the image. Every GdPicture status goes through LogStatus.
 */
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

public class BarcodeRemoval : IBarcodeRemoval
{
    private readonly ILogger _log;

    /// <summary>
    /// Margin size in pixel for more area to delete
    /// </summary>
    public int RectangleMargin { get; set; } = 0;

    /// <summary>
    /// Color with which the barcode is covered.
    /// Possible settings are:
    /// Blue, Green, Orange, Purple, Red, White, Yellow,
    /// Blue2, Green2, Gray95, Gray93, Gray92,
    /// Gray90, Gray89, Gray75, Gray38
    /// </summary>
    public GdPictureColor RectangleFillColor{ get; set; } = GdPictureColor.Purple;

    /// <summary>
    /// Passed as the antialias flag to DrawFilledRectangle by every overload.
    /// </summary>
    public bool Antialias { get; set; } = true;

    public BarcodeRemoval(ILogger logger)
    {
        _log = logger;
        // A null logger throws a plain Exception here, so _log is non-null in every method below.
        if (_log == null) { throw new Exception("ILogger not initialized!"); }
    }

    public void RemoveBarcode(string inputFile, BarcodePosition barcodePosition, string outputFile)
    {
        _log.Info();

        using var gdpictureImaging = new GdPictureImaging();
        // Loads the input file into a new image in this method's own GdPictureImaging, which is
        // disposed when the method ends.
        var imageId = gdpictureImaging.CreateGdPictureImageFromFile(inputFile);
        var rect = GetRectangleOfBarcodePosition(barcodePosition, RectangleMargin);
        RemoveBarcode(gdpictureImaging, imageId, rect.Top, rect.Left, rect.Width, rect.Height, RectangleFillColor, Antialias, outputFile);
        var _gdPictureStatus = gdpictureImaging.ReleaseGdPictureImage(imageId);
        LogStatus(_gdPictureStatus, $"gdPicture status ReleaseGdPictureImage: {_gdPictureStatus}");
    }

    /// <summary>
    /// Uses the caller's GdPictureImaging, but the private overload releases imageId at its end, so
    /// the caller must not use that image id after this call.
    /// </summary>
    public void RemoveBarcode(GdPictureImaging gdPictureImaging, int imageId, BarcodePosition barcodePosition, string outputFile)
    {
        _log.Info();

        var rect = GetRectangleOfBarcodePosition(barcodePosition, RectangleMargin);
        RemoveBarcode(gdPictureImaging, imageId, rect.Top, rect.Left, rect.Width, rect.Height, RectangleFillColor, Antialias, outputFile);
    }

    public void RemoveBarcode(int imageId, BarcodePosition barcodePosition, string outputFile)
    {
        _log.Info();

        // A new GdPictureImaging is created for an image id made elsewhere and disposed when the
        // method returns; the image id itself is released by the private overload.
        using var gdpictureImaging = new GdPictureImaging();
        var rect = GetRectangleOfBarcodePosition(barcodePosition, RectangleMargin);
        RemoveBarcode(gdpictureImaging, imageId, rect.Top, rect.Left, rect.Width, rect.Height, RectangleFillColor, Antialias, outputFile);
    }

    /// <summary>
    /// Draws, saves and releases in that order, so the saved file holds the covered barcode and
    /// imageId is released afterwards. The parameters come as top then left, while
    /// DrawFilledRectangle takes left before top.
    /// </summary>
    private void RemoveBarcode(GdPictureImaging gdpictureImaging, int imageId, int top, int left, int width, int height, GdPictureColor color, bool antialias, string outputFile)
    { 
        _log.Info();

        var _gdPictureStatus = gdpictureImaging.DrawFilledRectangle(imageId, left, top, width, height, color, antialias);
        LogStatus(_gdPictureStatus, $"gdPicture status DrawFilledRectangle: {_gdPictureStatus}");

        // Takes the extension without its dot in lower case, so 'OUT.JPG' gives 'jpg'. A path with
        // no extension yields an empty string, and Remove(0, 1) throws before anything is saved.
        var outputfileFormat = Path.GetExtension(outputFile).ToLower().Remove(0, 1);

        // Any extension other than jpg, jpeg, png, tif or tiff saves nothing and logs an error, but
        // the image is still released.
        switch (outputfileFormat)
        {
            case "jpg":
            case "jpeg":
                _gdPictureStatus = gdpictureImaging.SaveAsJPEG(imageId, outputFile);
                LogStatus(_gdPictureStatus, $"gdPicture status SaveAsJPEG: {_gdPictureStatus}");
                break;

            case "png":
                _gdPictureStatus = gdpictureImaging.SaveAsPNG(imageId, outputFile);
                LogStatus(_gdPictureStatus, $"gdPicture status SaveAsPNG: {_gdPictureStatus}");
                break;

            case "tif":
            case "tiff":
                // The TIFF is written with the compression the image itself reports, so the source
                // compression is kept.
                _gdPictureStatus = gdpictureImaging.SaveAsTIFF(imageId, outputFile, gdpictureImaging.GetTiffCompression(imageId));
                LogStatus(_gdPictureStatus, $"gdPicture status SaveAsTIFF: {_gdPictureStatus}");
                break;

            default:
                _log.Error($"Unsupported output file format '{outputfileFormat}', nothing saved: {outputFile}");
                break;
        }
            
        _gdPictureStatus = gdpictureImaging.ReleaseGdPictureImage(imageId);
        LogStatus(_gdPictureStatus, $"gdPicture status ReleaseGdPictureImage: {_gdPictureStatus}");
    }

    /// <summary>
    /// Builds an axis-aligned box around the four corners: left from the smaller of X1 and X4, top
    /// from the smaller of Y1 and Y2, right from the larger of X2 and X3, bottom from the larger of
    /// Y3 and Y4. For X1=10, X4=12, X2=110, X3=108 and margin 0, Left is 10 and Width is 100. The
    /// margin is subtracted from Left and Top and added to Width and Height.
    /// </summary>
    private RectanglePosition GetRectangleOfBarcodePosition(BarcodePosition barcodePosition, int margin = 0)
    {
        return new RectanglePosition
        {
            Left = Math.Min(barcodePosition.X1, barcodePosition.X4) - margin,
            Top = Math.Min(barcodePosition.Y1, barcodePosition.Y2) - margin,
            Width = Math.Max(barcodePosition.X2, barcodePosition.X3) - Math.Min(barcodePosition.X1, barcodePosition.X4) + margin,
            Height = Math.Max(barcodePosition.Y4, barcodePosition.Y3) - Math.Min(barcodePosition.Y1, barcodePosition.Y2) + margin
        };
    }

    /// <summary>
    /// A successful status is logged at Debug level and any other status at Error level. Nothing is
    /// thrown, so processing goes on after a failed step.
    /// </summary>
    private void LogStatus(GdPictureStatus gdPictureStatus, string message)
    {
        if (gdPictureStatus == GdPictureStatus.OK)
        {
            _log.Debug(message);
        }
        else
        {
            _log.Error(message);
        }
    }
}
