/*
 * Makes reduced-size copies of image files. They can be saved to disk as JPEG or TIFF, returned as
 * a JPEG string (optionally as a base64 data URI), or written as one file per page for multi-page
 * TIFFs. Each method follows the same path: load the source, optionally recompute the target size
 * through the dimension helper, scale with the normal or high-quality thumbnail call, stamp the
 * DPI, apply the colour mode through the colour helper, then save and release the image ids. The
 * helpers and logger are set once in a constructor, and every constructor runs InitGdPicture from
 * the base class.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Helper;
using Evdanor.Logging.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using LogLevel = Evdanor.Logging.Models.Enums.LogLevel;
using Evdanor.ImageProcessing.Interfaces;
using TiffCompression = GdPicture14.TiffCompression;

namespace Evdanor.ImageProcessing;

public class ThumbnailCreator : GdPictureInit, IThumbnailCreator
{
  private readonly ILogger _log;
  private readonly IColorModeHelper _colorModeHelper;
  private readonly IImageDimensionHelper _imageDimensionHelper;

  /// <summary>
  /// Builds the default helpers itself and gives the colour helper the same logger. A null logger
  /// throws a plain Exception rather than ArgumentNullException.
  /// </summary>
  public ThumbnailCreator(ILogger logger)
  {
    _log = logger ?? throw new Exception("ILogger not initialized!");
    _colorModeHelper = new ColorModeHelper(_log);
    _imageDimensionHelper = new ImageDimensionHelper();
    InitGdPicture(_log);
  }

  /// <summary>
  /// Lets callers supply their own helpers; each null argument throws with a message naming the
  /// missing dependency.
  /// </summary>
  public ThumbnailCreator(ILogger logger, IColorModeHelper colorModeHelper, IImageDimensionHelper imageDimensionHelper)
  {
    _log = logger ?? throw new Exception("ILogger not initialized!");
    _colorModeHelper = colorModeHelper ?? throw new Exception("IColorModeHelper not initialized!");
    _imageDimensionHelper = imageDimensionHelper ?? throw new Exception("IImageDimensionHelper not initialized!");
    InitGdPicture(_log);
  }

  /// <summary>
  /// Same as the previous constructor, but also passes the license mode on to InitGdPicture.
  /// </summary>
  public ThumbnailCreator(ILogger logger, IColorModeHelper colorModeHelper, IImageDimensionHelper imageDimensionHelper, LicenseMode licenseMode)
  {
    _log = logger ?? throw new Exception("ILogger not initialized!");
    _colorModeHelper = colorModeHelper ?? throw new Exception("IColorModeHelper not initialized!");
    _imageDimensionHelper = imageDimensionHelper ?? throw new Exception("IImageDimensionHelper not initialized!");
    InitGdPicture(_log, licenseMode);
  }

  /// <summary>
  /// Returns true only when the save status is OK and the target file exists afterwards; a source
  /// that fails to load is logged and returns false at once. unitType is used only when keepAspect
  /// asks for a recalculated size. With KeepAspectType.None, the thumbnail is requested at exactly
  /// width by height.
  /// </summary>
  public bool CreateThumbnail(
    string sourceFile,
    string thumbnailFile,
    ThumbnailType thumbnailType,
    int width,
    int height,
    UnitType unitType = UnitType.Pixel,
    KeepAspectType keepAspect = KeepAspectType.None,
    bool highQuality = false,
    int jpegQuality = 75,
    int dpi = 72,
    ColorMode colorMode = ColorMode.Color)
  {
    var res = true;

    using var gdPictureImage = new GdPictureImaging();

    // Load failure is read from GetStat right after this call, not from the returned id.
    var imageId = gdPictureImage.CreateGdPictureImageFromFile(sourceFile);

    var status = gdPictureImage.GetStat();
    if (status != GdPictureStatus.OK)
    {
      _log.Error($"Error on {nameof(gdPictureImage.CreateGdPictureImageFromFile)}( file: '{sourceFile}' ): {status}");
      return false;
    }

    int thumbId;

    if (keepAspect != KeepAspectType.None)
    {
      var srcHeight = gdPictureImage.GetHeight(imageId);
      var srcWidth = gdPictureImage.GetWidth(imageId);

      // The helper receives the source size and the requested box, and its out values replace
      // width and height for every later step.
      _imageDimensionHelper.CalcDimension(keepAspect, unitType, srcWidth, srcHeight, width, height, out var newWidth, out var newHeight);

      width = newWidth;
      height = newHeight;
    }

    if (highQuality)
    {
      thumbId = gdPictureImage.CreateThumbnailHQ(imageId, width, height);
    }
    else
    {
      thumbId = gdPictureImage.CreateThumbnail(imageId, width, height);
    }

    // These calls only set the resolution stored with the thumbnail; the pixel size was already
    // fixed by the thumbnail call.
    gdPictureImage.SetHorizontalResolution(thumbId, dpi);
    gdPictureImage.SetVerticalResolution(thumbId, dpi);

    _colorModeHelper.SetColorMode(gdPictureImage, thumbId, colorMode);

    GdPictureStatus statusSave;

    switch (thumbnailType)
    {
      case ThumbnailType.Jpeg:
        statusSave = gdPictureImage.SaveAsJPEG(thumbId, thumbnailFile, jpegQuality);
        _log.FileProcessing($"status {nameof(gdPictureImage.SaveAsJPEG)}: {statusSave}");
        break;

      case ThumbnailType.Tiff:
        // AUTO uses CCITT4 for bitonal images and LZW for others; jpegQuality is passed in here as
        // well, even though this is a TIFF save.
        statusSave = gdPictureImage.SaveAsTIFF(thumbId, thumbnailFile, TiffCompression.TiffCompressionAUTO, jpegQuality);
        _log.FileProcessing($"status {nameof(gdPictureImage.SaveAsTIFF)}: {statusSave}");
        break;

      default:
        throw new InvalidOperationException("thumbnail type not found");
    }

    // A failed save and a missing file both lead to false, but the ids are released in between
    // either way, thumbnail first and then source.
    if (statusSave != GdPictureStatus.OK)
    {
      res = false;
    }

    gdPictureImage.ReleaseGdPictureImage(thumbId);
    gdPictureImage.ReleaseGdPictureImage(imageId);

    if (!File.Exists(thumbnailFile))
    {
      _log.Error("created thumbnail does not exist! thumbnailFile: '" + thumbnailFile + "'");
      res = false;
    }

    return res;
  }

  /// <summary>
  /// Returns the JPEG data held in a string from SaveAsString, or null when the source cannot be
  /// loaded. With returnAsBase64 the result becomes a data URI, for example
  /// "data:image/jpeg;base64," followed by the encoded text.
  /// </summary>
  public string? CreateThumbnailInMemory(
    string sourceFile,
    int width,
    int height,
    UnitType unitType = UnitType.Pixel,
    KeepAspectType keepAspect = KeepAspectType.None,
    bool highQuality = false,
    int jpegQuality = 75,
    int dpi = 72,
    ColorMode colorMode = ColorMode.Color,
    bool returnAsBase64 = false)
  {
    using var gdPictureImage = new GdPictureImaging();

    var imageId = gdPictureImage.CreateGdPictureImageFromFile(sourceFile);

    var status = gdPictureImage.GetStat();
    if (status != GdPictureStatus.OK)
    {
      _log.Error($"Error on {nameof(gdPictureImage.CreateGdPictureImageFromFile)}( file: '{sourceFile}' ): {status}");
      return null;
    }

    if (keepAspect != KeepAspectType.None)
    {
      var srcHeight = gdPictureImage.GetHeight(imageId);
      var srcWidth = gdPictureImage.GetWidth(imageId);

      _imageDimensionHelper.CalcDimension(keepAspect, unitType, srcWidth, srcHeight, width, height, out var newWidth, out var newHeight);

      width = newWidth;
      height = newHeight;
    }

    int thumbId;

    if (highQuality)
    {
      thumbId = gdPictureImage.CreateThumbnailHQ(imageId, width, height);
    }
    else
    {
      thumbId = gdPictureImage.CreateThumbnail(imageId, width, height);
    }

    gdPictureImage.SetHorizontalResolution(thumbId, dpi);
    gdPictureImage.SetVerticalResolution(thumbId, dpi);

    _colorModeHelper.SetColorMode(gdPictureImage, thumbId, colorMode);

    // The output is JPEG whatever the source format, so jpegQuality always applies here.
    var res = gdPictureImage.SaveAsString(thumbId, DocumentFormat.DocumentFormatJPEG, jpegQuality);

    var stat = gdPictureImage.GetStat();

    if (returnAsBase64)
    {
      var contentType = "image/jpeg";

      var base64 = gdPictureImage.Encode64String(res);

      stat = gdPictureImage.GetStat();

      // The content type is fixed because the format chosen for SaveAsString above is always JPEG.
      res = "data:" + contentType + ";base64," + base64;
    }

    gdPictureImage.ReleaseGdPictureImage(thumbId);
    gdPictureImage.ReleaseGdPictureImage(imageId);

    return res;
  }

  /// <summary>
  /// Returns a pair whose key is overall success and whose value lists the paths produced. A
  /// multi-page TIFF yields one file per page; a failure on one page sets the key to false, but the
  /// remaining pages are still processed. Any other source is handed to CreateThumbnail and is
  /// written to thumbnailFile unchanged.
  /// </summary>
  public KeyValuePair<bool, IEnumerable<string>> CreateThumbnailFromMultiTiff(
    string sourceFile,
    string thumbnailFile,
    ThumbnailType thumbnailType,
    int width,
    int height,
    UnitType unitType = UnitType.Pixel,
    KeepAspectType keepAspect = KeepAspectType.None,
    bool highQuality = false,
    int jpegQuality = 75,
    int dpi = 72,
    ColorMode colorMode = ColorMode.Color)
  {
    var res = true;
    var thumbnails = new List<string>();


    using (var gdPictureImage = new GdPictureImaging())
    {
      var imageId = gdPictureImage.CreateGdPictureImageFromFile(sourceFile);

      // The target size is computed once from the image as loaded, before any page is selected,
      // and the same width and height are reused for every page.
      if (keepAspect != KeepAspectType.None)
      {
        var srcHeight = gdPictureImage.GetHeight(imageId);
        var srcWidth = gdPictureImage.GetWidth(imageId);

        _imageDimensionHelper.CalcDimension(keepAspect, unitType, srcWidth, srcHeight, width, height, out var newWidth, out var newHeight);

        width = newWidth;
        height = newHeight;
      }

      var isMultiTiff = gdPictureImage.TiffIsMultiPage(imageId);

      if (isMultiTiff)
      {
        var pageCount = gdPictureImage.GetPageCount(imageId);

        // Pages are numbered from 1, so the loop runs from 1 to pageCount inclusive; each page is
        // selected on the same image id before it is scaled.
        for (var i = 1; i <= pageCount; i++)
        {
          gdPictureImage.TiffSelectPage(imageId, i);

          // This drops the extension, whatever its length. For example, "out.tif" becomes
          // "out_1.tif", "out_2.tif" and so on. The result ends in ".jpg" for JPEG output and
          // ".tif" otherwise.
          var thumbnailFileMultiTiff = $"{Path.ChangeExtension(thumbnailFile, null)}_{i}{(thumbnailType == ThumbnailType.Jpeg ? ".jpg" : ".tif")}";
          // The path is added before saving, so the list also contains pages whose save or file
          // check failed.
          thumbnails.Add(thumbnailFileMultiTiff);

          int thumbId;

          if (highQuality)
          {
            thumbId = gdPictureImage.CreateThumbnailHQ(imageId, width, height);
          }
          else
          {
            thumbId = gdPictureImage.CreateThumbnail(imageId, width, height);
          }

          gdPictureImage.SetHorizontalResolution(thumbId, dpi);
          gdPictureImage.SetVerticalResolution(thumbId, dpi);

          _colorModeHelper.SetColorMode(gdPictureImage, thumbId, colorMode);

          GdPictureStatus statusSetThumb;

          switch (thumbnailType)
          {
            case ThumbnailType.Jpeg:
              statusSetThumb = gdPictureImage.SaveAsJPEG(thumbId, thumbnailFileMultiTiff, jpegQuality);
              _log.FileProcessing($"status {nameof(gdPictureImage.SaveAsJPEG)}: {statusSetThumb}");
              break;

            case ThumbnailType.Tiff:
              statusSetThumb = gdPictureImage.SaveAsTIFF(thumbId, thumbnailFileMultiTiff, TiffCompression.TiffCompressionAUTO, jpegQuality);
              _log.FileProcessing($"status {nameof(gdPictureImage.SaveAsTIFF)}: {statusSetThumb}");
              break;

            default:
              throw new InvalidOperationException("thumbnail type not found");
          }

          if (statusSetThumb != GdPictureStatus.OK)
          {
            res = false;
          }

          // Each page's thumbnail is released inside the loop, while the source id stays alive
          // until every page is done.
          gdPictureImage.ReleaseGdPictureImage(thumbId);

          if (!File.Exists(thumbnailFileMultiTiff))
          {
            _log.Error("created thumbnail does not exist! thumbnailFile: '" + thumbnailFile + "'");
            res = false;
          }
        }

        gdPictureImage.ReleaseGdPictureImage(imageId);
      }
      else
      {
        // The source is released first because CreateThumbnail opens the file again with its own
        // imaging object.
        gdPictureImage.ReleaseGdPictureImage(imageId);

        res = CreateThumbnail(sourceFile, thumbnailFile, thumbnailType, width, height, unitType, keepAspect, highQuality, jpegQuality, dpi, colorMode);

        // Only a successful single-file result is added to the list, unlike the per-page path.
        if (res)
        {
          thumbnails.Add(thumbnailFile);
        }
      }
    }

    return new KeyValuePair<bool, IEnumerable<string>>(res, thumbnails);
  }
}
