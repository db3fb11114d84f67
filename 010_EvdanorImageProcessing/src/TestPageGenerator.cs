/*
 * Renders a blank test page of a given size, pixel format and fill colour, optionally stamps one
 * barcode on it, and writes it as JPEG, PDF or TIFF. The three public methods only choose the
 * output format and pass everything else to GenerateDocument. GenerateDocument owns one imaging
 * object and one image for the length of the call, and hands barcode drawing to WriteBarcode.
 */
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.ImageProcessing.Interfaces;
using TiffCompression = GdPicture14.TiffCompression;

namespace Evdanor.ImageProcessing;

public class TestPageGenerator : ITestPageGenerator
{
  public void GenerateJpeg(string fileName, int width, int height, GdPicturePixelFormat pixelFormat, GdPictureColor color, Barcode? barcode = null)
  {
    GenerateDocument(FileExtension.Jpeg, fileName, width, height, pixelFormat, color, barcode);
  }

  public void GeneratePdf(string fileName, int width, int height, GdPicturePixelFormat pixelFormat, GdPictureColor color, Barcode? barcode = null)
  {
    GenerateDocument(FileExtension.Pdf, fileName, width, height, pixelFormat, color, barcode);
  }

  public void GenerateTiff(string fileName, int width, int height, GdPicturePixelFormat pixelFormat, GdPictureColor color, Barcode? barcode = null)
  {
    GenerateDocument(FileExtension.Tiff, fileName, width, height, pixelFormat, color, barcode);
  }

  /// <summary>
  /// Creates the image and draws the barcode before saving, so the barcode is part of the written
  /// file, then saves and releases the image. Save results are not checked. An extension value
  /// outside the three cases writes nothing, but the image is still released.
  /// </summary>
  private void GenerateDocument(FileExtension fileExtension, string fileName, int width, int height, GdPicturePixelFormat pixelFormat, GdPictureColor color, Barcode? barcode = null)
  {
    using var gdPictureImage = new GdPicture14.GdPictureImaging();

    // The returned id names this image in every later call on the same imaging object, including
    // the barcode drawing and the final release.
    var imageId = gdPictureImage.CreateNewGdPictureImage(width, height, pixelFormat, color);

    if (barcode != null)
    {
      WriteBarcode(gdPictureImage, imageId, barcode);
    }

    switch (fileExtension)
    {
      case FileExtension.Jpeg:
        // JPEG is written at quality 100.
        gdPictureImage.SaveAsJPEG(imageId, fileName, 100);
        break;
      case FileExtension.Pdf:
        gdPictureImage.SaveAsPDF(imageId, fileName, false, "Test", "evdanor.ImageProcessing", "Test", string.Empty, string.Empty);
        break;
      case FileExtension.Tiff:
        gdPictureImage.SaveAsTIFF(imageId, fileName, TiffCompression.TiffCompressionAUTO, 100);
        break;
    }

    gdPictureImage.ReleaseGdPictureImage(imageId);
  }

  /// <summary>
  /// Dispatches on the exact runtime type, so a subclass of one of the four barcode types matches
  /// no branch and nothing is drawn; the same holds for any other Barcode type. Each branch ends
  /// after drawing, so at most one barcode is written.
  /// </summary>
  private void WriteBarcode(GdPicture14.GdPictureImaging gdPictureImage, int imageId, Barcode barcode)
  {
    if (barcode.GetType() == typeof(Barcode1D))
    {
      var barcode1D = (Barcode1D)barcode;

      //1D
      gdPictureImage.Barcode1DWrite(imageId, barcode1D.BarcodeType, barcode1D.Data, barcode1D.Left, barcode1D.Top, barcode1D.Width, barcode1D.Height, barcode1D.Color);

      return;
    }

    if (barcode.GetType() == typeof(BarcodeAztec))
    {
      var barcodeAztec = (BarcodeAztec)barcode;

      //Aztec
      var aztecCodeVersion = barcodeAztec.BarcodeAztecCodeVersion;
      // The version is copied into a local because the library takes it by ref, so any value
      // written back stays in the local and the barcode object keeps its own value.
      gdPictureImage.BarcodeAztecWrite(imageId, barcodeAztec.Data, ref aztecCodeVersion, barcodeAztec.EccPercent, barcodeAztec.QuietZone, barcodeAztec.ModuleSize, barcodeAztec.Left, barcodeAztec.Top, barcodeAztec.Angle, barcodeAztec.FillColor, barcodeAztec.BackColor);

      return;
    }

    if (barcode.GetType() == typeof(BarcodeQr))
    {
      var barcodeQr = (BarcodeQr)barcode;

      //QR
      gdPictureImage.BarcodeQRWrite(imageId, barcodeQr.Data, barcodeQr.BarcodeQrEncodingMode, barcodeQr.BarcodeQrErrorCorrectionLevel, barcodeQr.Version, barcodeQr.QuietZone, barcodeQr.ModuleSize, barcodeQr.Left, barcodeQr.Top, barcodeQr.Angle, barcodeQr.FillColor, barcodeQr.BackColor);

      return;
    }

    if (barcode.GetType() == typeof(BarcodeMicroQr))
    {
      var barcodeMicroQr = (BarcodeMicroQr)barcode;

      //MicroQR
      gdPictureImage.BarcodeMicroQRWrite(imageId, barcodeMicroQr.Data, barcodeMicroQr.BarcodeQrEncodingMode, barcodeMicroQr.BarcodeMicroQrErrorCorrectionLevel, barcodeMicroQr.Version, barcodeMicroQr.QuietZone, barcodeMicroQr.ModuleSize, barcodeMicroQr.Left, barcodeMicroQr.Top, barcodeMicroQr.Angle, barcodeMicroQr.FillColor, barcodeMicroQr.BackColor);
    }
  }
}
