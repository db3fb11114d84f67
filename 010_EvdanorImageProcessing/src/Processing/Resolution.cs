/*
 * Sets the horizontal and vertical resolution metadata of a GdPicture image. It works either on an
 * image already loaded in the caller's GdPictureImaging or on a file loaded into a short-lived
 * one. The single-dpi overloads pass the same value for both axes, and the file overloads reuse
 * the image overload between loading and releasing.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Exception.GdPicture;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing.Processing;

public class Resolution(ILogger logger) : IResolution
{
    /// <summary>
    /// A null logger throws at construction rather than at the first log call.
    /// </summary>
    private readonly ILogger _log = logger ?? throw new Exception("ILogger not initialized!");

    public bool ChangeResolution(GdPictureImaging gdPictureImaging, int imageId, int dpi)
    {
        return ChangeResolution(gdPictureImaging, imageId, dpi, dpi);
    }

    /// <summary>
    /// Both setters always run even if the first fails. The result is false if either returned a
    /// status other than OK, and each failure is logged.
    /// </summary>
    public bool ChangeResolution(GdPictureImaging gdPictureImaging, int imageId, int dpiHorizontal, int dpiVertical)
    {
        var status = true;

        var gdPictureStatus = gdPictureImaging.SetHorizontalResolution(imageId, dpiHorizontal);
        if (gdPictureStatus != GdPictureStatus.OK)
        {
            _log.Error($"SetHorizontalResolution failed with status: '{gdPictureStatus}'");
            status = false;
        }

        gdPictureStatus = gdPictureImaging.SetVerticalResolution(imageId, dpiVertical);
        if (gdPictureStatus != GdPictureStatus.OK)
        {
            _log.Error($"SetVerticalResolution failed with status: '{gdPictureStatus}'");
            status = false;
        }

        return status;
    }

    public bool ChangeResolution(string file, int dpi)
    {
        return ChangeResolution(file, dpi, dpi);
    }
    
    public bool ChangeResolution(string file, int dpiHorizontal, int dpiVertical)
    {
        _log.FileProcessing("ChangeResolution( file: '" + file + "' )");

        var status = true;
        // The imaging object is disposed and the image released before returning, so the caller
        // receives only the status, not the image.
        using (var gdPictureImaging = new GdPictureImaging())
        {
            var imageId = gdPictureImaging.CreateGdPictureImageFromFile(file);

            var gdPictureStatus = gdPictureImaging.GetStat();
            if (gdPictureStatus != GdPictureStatus.OK)
            {
                _log.Error($"CreateGdPictureImageFromFile failed with status: '{gdPictureStatus}'");
                status = false;
            }

            status = ChangeResolution(gdPictureImaging, imageId, dpiHorizontal, dpiVertical);

            gdPictureStatus = gdPictureImaging.ReleaseGdPictureImage(imageId);
            if (gdPictureStatus != GdPictureStatus.OK)
            {
                _log.Error($"ReleaseGdPictureImage failed with status: '{gdPictureStatus}'");
                status = false;
            }
        }

        return status;
    }
}
