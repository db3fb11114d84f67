/*
 * Straightens and rotates images with GdPicture. AutoDeskew corrects skew, OCR-based orientation
 * detection turns a page upright, and RotateImage applies a fixed rotate/flip. Deskew and
 * orientation detection each have an overload for an image already loaded by the caller and one
 * that loads a file into a short-lived GdPictureImaging and releases the image afterwards. The
 * file overload for orientation calls the image overload. GdPicture statuses are passed to
 * HandleGdPictureStatus from the GdPictureInit base or logged, and each method reports success as
 * a bool.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Exception.GdPicture;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.ImageProcessing.Processing;

public class Rotation : GdPictureInit, IRotation
{
  private readonly ILogger _log;

  public Rotation(ILogger logger)
  {
    _log = logger ?? throw new Exception("ILogger not initialized!");
  }

  /// <summary>
  /// Returns true only when AutoDeskew reports OK. The image is changed in place and stays owned by
  /// the caller.
  /// </summary>
  public bool ProcessAutoDeskew(GdPictureImaging gdPictureImaging, int imageId)
  {
    _log.DocumentProcessing($"ProcessAutoDeskew( imageId: '{imageId}' )");
    var status = gdPictureImaging.AutoDeskew(imageId);
    HandleGdPictureStatus("Rotation - AutoDeskew", status, imageId);
    return status == GdPictureStatus.OK;
  }

  /// <summary>
  /// Loads the file, deskews it and saves it to outputFile, or over the source when outputFile is
  /// null or empty. A failed deskew is logged, but the image is still saved.
  /// </summary>
  public bool ProcessAutoDeskew(string sourceFile, string? outputFile = null)
  {
    _log.DocumentProcessing("ProcessAutoDeskew( file: '" + sourceFile + "' )");
    var status = true;

    using (GdPictureImaging gdPictureImaging = new GdPictureImaging())
    {
      var imageId = gdPictureImaging.CreateGdPictureImageFromFile(sourceFile);
      var result = gdPictureImaging.AutoDeskew(imageId);

      if (result != GdPictureStatus.OK)
      {
        _log.Error($"AutoDeskew of file '{sourceFile}' failed");
        status = false;
      }

      if (String.IsNullOrEmpty(outputFile))
      {
        outputFile = sourceFile;
      }

      // The format is chosen from the source extension, not the output one, and any other
      // extension is not saved and makes the result false.
      var extension = Path.GetExtension(sourceFile).ToLower();
      switch (extension)
      {
        case ".jpg":
        case ".jpeg":
          if (gdPictureImaging.SaveAsJPEG(imageId, outputFile) != GdPictureStatus.OK)
          {
            _log.Error($"SaveAsJPEG of file '{sourceFile}' to file '{outputFile}' failed"); ;
            status = false;
          }
          break;
        case ".png":
          if (gdPictureImaging.SaveAsPNG(imageId, outputFile) != GdPictureStatus.OK)
          {
            _log.Error($"SaveAsPNG of file '{sourceFile}' to file '{outputFile}' failed");
            status = false;
          }
          break;
        case ".tif":
        case ".tiff":
          // Reads the compression the loaded TIFF already uses so that the saved file keeps it.
          var tiffCompression = gdPictureImaging.GetTiffCompression(imageId);
          if (gdPictureImaging.SaveAsTIFF(imageId, outputFile, tiffCompression) != GdPictureStatus.OK)
          {
            _log.Error($"SaveAsTIFF of file '{sourceFile}' to file '{outputFile}' failed");
            status = false;
          }
          break;
        default:
          _log.Error($"Saving file '{sourceFile}' to file '{outputFile}' failed: unsupported extension '{extension}'");
          status = false;
          break;
      }

      // Released inside the using block, whichever save branch ran.
      gdPictureImaging.ReleaseGdPictureImage(imageId);
    }

    return status;
  }

  /// <summary>
  /// Sets up an OCR engine from ocrSettings, asks it for the page orientation and turns the image
  /// back by that many degrees in place. Languages and a mode that do not convert fall back to
  /// OCRLanguage.NONE and OCRMode.FULL_PAGE_SEGMENTED.
  /// </summary>
  public bool ProcessManualRotation(GdPictureImaging gdPictureImaging, int imageId, OcrSettings ocrSettings, out int pageRotation)
  {
    _log.DocumentProcessing($"ProcessManualRotation( imageId: '{imageId}' )");
    var status = true;
    // Assigned before any work so the out value is 0 when SetImage fails.
    pageRotation = 0;

    using (GdPictureOCR gdPictureOcr = new GdPictureOCR())
    {
      gdPictureOcr.ResourceFolder = Ocr.GetResourceFolder(ocrSettings.OcrTrainedData);

      foreach (var ocrLanguage in ocrSettings.OcrLanguages)
      {
        var gdOcrLanguage = Helper.GdPictureEnumHelper.ConvertOcrLanguage(ocrLanguage, OCRLanguage.NONE);
        gdPictureOcr.AddLanguage(gdOcrLanguage);
      }
      gdPictureOcr.Timeout = ocrSettings.OcrTimeout;

      gdPictureOcr.OCRMode = Helper.GdPictureEnumHelper.ConvertOcrMode(ocrSettings.OcrMode, OCRMode.FULL_PAGE_SEGMENTED);

      var result = gdPictureOcr.SetImage(imageId);
      HandleGdPictureStatus("Rotation - SetImage", result, imageId);

      // Only a failed SetImage makes the result false. Failures of the later calls go to
      // HandleGdPictureStatus but leave the result true.
      if (result == GdPictureStatus.OK)
      {
        pageRotation = gdPictureOcr.GetOrientation();
        result = gdPictureOcr.GetStat();
        HandleGdPictureStatus("Rotation - GetOrientation", result, imageId);

        if (pageRotation != 0)
        {
          // Rotates by the complement of the detected orientation, so 90 gives 270 and 270 gives
          // 90, which together make a full turn.
          result = gdPictureImaging.RotateAngle(imageId, (float)(360 - pageRotation));
          HandleGdPictureStatus("Rotation - RotateAngle", result, imageId);
        }

        result = gdPictureOcr.ReleaseOCRResults();
        HandleGdPictureStatus("Rotation - ReleaseOCRResults", result, imageId);
      }
      else
      {
        status = false;
      }
    }

    return status;
  }

  /// <summary>
  /// When loading fails, pageRotation stays 0 and false is returned. Otherwise the loaded image is
  /// processed and then released, and only the detected orientation leaves this method.
  /// </summary>
  public bool ProcessManualRotation(string file, OcrSettings ocrSettings, out int pageRotation)
  {
    _log.DocumentProcessing("ProcessManualRotation( file: '" + file + "' )");
    pageRotation = 0;

    using (GdPictureImaging imaging = new GdPictureImaging())
    {
      var imageId = imaging.CreateGdPictureImageFromFile(file);

      var result = imaging.GetStat();
      HandleGdPictureStatus("Rotation - ProcessManualRotation - CreateGdPictureImageFromFile", result, imageId, file);

      if (result == GdPictureStatus.OK)
      {
       var rotated = ProcessManualRotation(imaging,imageId, ocrSettings, out pageRotation);
       imaging.ReleaseGdPictureImage(imageId);
       return rotated;
      }

      return false;
    }
  }

  /// <summary>
  /// Applies a fixed GdPicture rotate/flip and always writes JPEG, whatever the extension of either
  /// path. A null outputFile overwrites the source, while an empty string is passed on as the path.
  /// The result is false only when the file cannot be loaded.
  /// </summary>
  public bool RotateImage(string sourceFile, GdPictureRotateFlipType flipType, string? outputFile = null)
  {
    _log.DocumentProcessing($"RotateImage( sourceFile: '{sourceFile}', flipType: '{flipType}', outputFile: '{outputFile}' )");
    
    var status = true;

    using (GdPictureImaging imaging = new GdPictureImaging())
    {
      var imageId = imaging.CreateGdPictureImageFromFile(sourceFile);

      var result = imaging.GetStat();
      HandleGdPictureStatus("Rotation - RotateImage - CreateGdPictureImageFromFile", result, imageId, sourceFile);

      if (result == GdPictureStatus.OK)
      {
        result = imaging.Rotate(imageId, flipType);
        HandleGdPictureStatus("Rotation - RotateImage - Rotate", result, imageId);

        if (outputFile == null)
        {
          outputFile = sourceFile;
        }

        result = imaging.SaveAsJPEG(imageId, outputFile);
        HandleGdPictureStatus("Rotation - RotateImage - SaveAsJPEG '" + outputFile + "'", result, imageId);

        result = imaging.ReleaseGdPictureImage(imageId);
        HandleGdPictureStatus("Rotation - RotateImage - ReleaseGdPictureImage", result, imageId);
      }
      else
      {
        status = false;
      }
    }

    return status;
  }

  /// <summary>
  /// Renders each page, numbered from 1, to an image at 200 dpi, detects its orientation with an
  /// English full-page OCR engine and rotates that rendered image.
  /// </summary>
  public bool ProcessManualRotationPdf(string file)
  {
    GdPictureImaging imaging = new GdPictureImaging();
    GdPicturePDF pdf = new GdPicturePDF();

    if (pdf.LoadFromFile(file, false) == GdPictureStatus.OK)
    {
      int pageCount = pdf.GetPageCount();

      var result = pdf.GetStat();

      if (result == GdPictureStatus.OK)
      {
        for (int i = 1; i <= pageCount; ++i)
        {
          pdf.SelectPage(i);
          int imageID = pdf.RenderPageToGdPictureImageEx(200, true, 0);

          using (GdPictureOCR gdPictureOcr = new GdPictureOCR())
          {
            gdPictureOcr.ResourceFolder = Ocr.GetResourceFolder();
            gdPictureOcr.AddLanguage(OCRLanguage.English);
            gdPictureOcr.OCRMode = OCRMode.FULL_PAGE;

            result = gdPictureOcr.SetImage(imageID);
            HandleGdPictureStatus("Rotation - ProcessManualRotationPdf - SetImage", result, imageID);

            if (result == GdPictureStatus.OK)
            {
              var pageRotation = gdPictureOcr.GetOrientation();
              result = gdPictureOcr.GetStat();
              HandleGdPictureStatus("Rotation - ProcessManualRotationPdf - GetOrientation", result, imageID);
              if (pageRotation != 0)
              {
                result = imaging.RotateAngle(imageID, (float)(360 - pageRotation));
                HandleGdPictureStatus("Rotation - ProcessManualRotationPdf - RotateAngle", result, imageID);
              }
              result = gdPictureOcr.ReleaseOCRResults();
              HandleGdPictureStatus("Rotation - ProcessManualRotationPdf - ReleaseOCRResults", result, imageID);
            }
          }
          // Each page's image is released after its OCR engine is disposed and before the next
          // page is rendered.
          imaging.ReleaseGdPictureImage(imageID);
        }
      }
    }

    pdf.Dispose();

    return false;
  }
}
