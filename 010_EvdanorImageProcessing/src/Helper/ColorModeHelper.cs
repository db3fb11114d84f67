/*
 * Converts a GdPicture image to one of three color modes: black-and-white through Bradley 1-bpp
 * thresholding with a fixed threshold, grayscale through a 4-bpp conversion, or 24-bpp RGB color.
 * SetColorMode and the first ConvertToColorMode overload work on an image the caller has already
 * loaded and passes by id. The second overload loads the file itself, then converts the image,
 * then releases its id, in that order. Status failures and caught exceptions are written to the
 * injected logger.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing.Helper;

public class ColorModeHelper : IColorModeHelper
{
    private const int GD_PICTURE1_BPP_BRADLEY_THRESHOLD = 38;
    private readonly ILogger _log;

    public ColorModeHelper(ILogger logger)
    {
        // A null logger stops construction at once, so every later _log call can rely on having a
        // logger.
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public void SetColorMode(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode)
    {
        try
        {
            switch (colorMode)
            {
                case ColorMode.BlackWhite:
                    gdPictureImaging.ConvertTo1BppBradley(imageId, (byte)GD_PICTURE1_BPP_BRADLEY_THRESHOLD);
                    break;
                case ColorMode.Grayscale:
                    gdPictureImaging.ConvertTo4BppQ(imageId);
                    break;
                case ColorMode.Color:
                    gdPictureImaging.ConvertTo24BppRGB(imageId);
                    break;
                default:
                    // An undefined enum value throws here but is caught below, so the caller only
                    // gets a logged exception. The file overload instead treats unknown values as
                    // Color.
                    throw new ArgumentOutOfRangeException(nameof(colorMode), colorMode, null);
            }
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Plain alias of SetColorMode, with the same catch-and-log behavior.
    /// </summary>
    public void ConvertToColorMode(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode)
    {
        SetColorMode(gdPictureImaging, imageId, colorMode);
    }

    public bool ConvertToColorMode(string file, ColorMode colorMode)
    {
        _log.FileProcessing($"ConvertToColorMode( {nameof(file)}: '{file}' )");
        // status starts true and each failing step sets it false, but later steps still run. For
        // example, a failed load still goes on to try the conversion and the release on the
        // returned id.
        var status = true;

        using var gdPictureImaging = new GdPictureImaging();
        var imageId = gdPictureImaging.CreateGdPictureImageFromFile(file);
        var gdPictureStatus = gdPictureImaging.GetStat();
        if (gdPictureStatus != GdPictureStatus.OK)
        {
            _log.Error($"{nameof(status)} {nameof(gdPictureImaging.CreateGdPictureImageFromFile)}: '{gdPictureStatus}'");
            status = false;
        }

        string method;
        switch (colorMode)
        {
            case ColorMode.BlackWhite:
                gdPictureStatus =
                    gdPictureImaging.ConvertTo1BppBradley(imageId, (byte)GD_PICTURE1_BPP_BRADLEY_THRESHOLD);
                method = nameof(gdPictureImaging.ConvertTo1BppBradley);
                break;
            case ColorMode.Grayscale:
                gdPictureStatus = gdPictureImaging.ConvertTo4BppQ(imageId);
                method = nameof(gdPictureImaging.ConvertTo4BppQ);
                break;
            case ColorMode.Color:
            default:
                gdPictureStatus = gdPictureImaging.ConvertTo24BppRGB(imageId);
                method = nameof(gdPictureImaging.ConvertTo24BppRGB);
                break;
        }

        if (gdPictureStatus != GdPictureStatus.OK)
        {
            _log.Error($"{nameof(status)} {method}: '{gdPictureStatus}'");
            status = false;
        }

        gdPictureStatus = gdPictureImaging.ReleaseGdPictureImage(imageId);
        if (gdPictureStatus != GdPictureStatus.OK)
        {
            _log.Error($"{nameof(status)} {nameof(gdPictureImaging.ReleaseGdPictureImage)}: '{gdPictureStatus}'");
            status = false;
        }
        
        return status;
    }
}
