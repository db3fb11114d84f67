/*
 * Exercises image conversion, thumbnails, licence activation, scanned-page processing and PDF OCR,
 * each test working on files it generates in its own temporary folder. MakeImage produces the same
 * drawing as PNG, JPEG, TIFF or SVG. The logo theory converts that drawing to JPEG within a capped
 * box and then builds a half-size thumbnail from the JPEG, so the thumbnail check depends on the
 * conversion succeeding. The processing tests collect GdPictureError events and check that failed
 * steps are reported while the page is still saved. They also check that in-place PDF OCR leaves
 * its input bytes unchanged.
 */
using BitMiracle.LibTiff.Classic;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging;
using Evdanor.Models.Enums;
using Evdanor.Models.Common.Workflow;
using SkiaSharp;
using Xunit;

namespace Evdanor.Tests.ImageProcessing;

public class ImageProcessingTests
{
  /// <summary>
  /// Draws a white image with a dark blue rectangle starting at (10,10) and covering half of each
  /// side, then writes it as source.&lt;extension&gt;. SVG is written as markup with the same
  /// rectangle. Any extension other than svg, tif and png is encoded as JPEG at quality 90.
  /// </summary>
  private static string MakeImage(string directory, string extension, int width, int height)
  {
    string file = Path.Combine(directory, "source." + extension);
    if (extension == "svg")
    {
      File.WriteAllText(file, $"""<svg xmlns="http://www.w3.org/2000/svg" width="{width}" height="{height}"><rect x="10" y="10" width="{width / 2}" height="{height / 2}" fill="darkblue"/></svg>""");
      return file;
    }
    using var bitmap = new SKBitmap(width, height);
    using (var canvas = new SKCanvas(bitmap))
    {
      canvas.Clear(SKColors.White);
      canvas.DrawRect(10, 10, width / 2, height / 2, new SKPaint { Color = SKColors.DarkBlue });
    }
    if (extension == "tif")
    {
      // SkiaSharp writes no TIFF: 8-bit RGB rows through LibTiff.NET.
      using var tiff = Tiff.Open(file, "w");
      tiff.SetField(TiffTag.IMAGEWIDTH, width);
      tiff.SetField(TiffTag.IMAGELENGTH, height);
      tiff.SetField(TiffTag.SAMPLESPERPIXEL, 3);
      tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
      tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.RGB);
      tiff.SetField(TiffTag.PLANARCONFIG, PlanarConfig.CONTIG);
      for (int y = 0; y < height; y++)
        tiff.WriteScanline(Enumerable.Range(0, width).SelectMany(x => { var c = bitmap.GetPixel(x, y); return new[] { c.Red, c.Green, c.Blue }; }).ToArray(), y);
      return file;
    }
    using var data = bitmap.Encode(extension == "png" ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 90);
    File.WriteAllBytes(file, data.ToArray());
    return file;
  }

  // LogoHandler.ConvertSelectedLogo: each side clamped to 1000 x 500, JPEG out at 300 dpi, KeepWidth.
  [Theory]
  [InlineData("png", 2000, 600, 1000, 300)]
  [InlineData("jpeg", 400, 900, 222, 500)]
  [InlineData("tif", 1200, 300, 1000, 250)]
  [InlineData("svg", 300, 100, 300, 100)]
  public void LogoIsConvertedToJpegWithinTheAskedSizeKeepingItsAspect(string extension, int width, int height, int expectedWidth, int expectedHeight)
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using var log = new Logger(directory, "logo");
    string source = MakeImage(directory, extension, width, height);
    string target = Path.Combine(directory, "temp.jpg");
    var converter = new ImageConverter(log, new ImageDimensionHelper(), new ColorModeHelper(log), LicenseMode.RegisterCreator);
    if (extension == "svg")
    {
      // LogoHandler rasterises an SVG into the target file first and converts that file.
      Assert.True(converter.ConvertSvg(source, target, FileExtension.Jpeg));
      // From here the rasterised JPEG is both the input path and the output path of ConvertFile.
      source = target;
    }

    // The box is the source size capped at 1000 x 500, and the result must fit both sides. For png
    // 2000 x 600 the box is 1000 x 500, and width 1000 gives height 300. For jpeg 400 x 900 the
    // box is 400 x 500; keeping the width would need height 900, so the height becomes 500 and the
    // width 400*500/900 = 222. For tif 1200 x 300, width 1000 gives height 250.
    bool success = converter.ConvertFile(source, target, FileExtension.Jpeg, 300, Math.Min(width, 1000), Math.Min(height, 500),
      keepAspect: KeepAspectType.KeepWidth);

    Assert.True(success);
    using var codec = SKCodec.Create(target);
    Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
    // One pixel of tolerance each way allows for rounding of the derived side.
    Assert.InRange(codec.Info.Width, expectedWidth - 1, expectedWidth + 1);
    Assert.InRange(codec.Info.Height, expectedHeight - 1, expectedHeight + 1);

    // A thumbnail of half the size: Auto keeps the width of a landscape and the height of a portrait logo and
    // computes the other side from it (the value asked for that side is not used).
    string thumbnail = Path.Combine(directory, "thumb.jpg");
    // Traced on the theory data: 1000 x 300 is landscape, asks for 500 x 1 and expects 500 x 150.
    // 222 x 500 is portrait, asks for 1 x 250 and expects 111 x 250.
    bool landscape = expectedWidth > expectedHeight;
    Assert.True(new ThumbnailCreator(log, new ColorModeHelper(log), new ImageDimensionHelper(), LicenseMode.RegisterCreator)
      .CreateThumbnail(target, thumbnail, ThumbnailType.Jpeg, landscape ? expectedWidth / 2 : 1, landscape ? 1 : expectedHeight / 2, keepAspect: KeepAspectType.Auto));
    using var thumbCodec = SKCodec.Create(thumbnail);
    Assert.InRange(thumbCodec.Info.Width, expectedWidth / 2 - 1, expectedWidth / 2 + 1);
    Assert.InRange(thumbCodec.Info.Height, expectedHeight / 2 - 1, expectedHeight / 2 + 1);
  }

  [Theory]
  [InlineData(LicenseMode.Trial, false)]
  // The program's start activates ImagingPro.
  [InlineData(LicenseMode.ImagingPro, false)]
  [InlineData((LicenseMode)99, true)]
  public void ActivationRegistersKnownModesAndThrowsForOthers(LicenseMode mode, bool throws)
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using (var log = new Logger(directory, "activation"))
    {
      var activation = new GdPictureActivation(log);
      if (throws)
      {
        var ex = Assert.Throws<Exception>(() => activation.ActivateGdPicture(mode));
        // An enum cast to an undefined value prints as its number, so the message must contain
        // Mode: '99'.
        Assert.Contains($"Mode: '{mode}'", ex.Message);
      }
      else
      {
        activation.ActivateGdPicture(mode);
      }
    }

    // The log file exists only once something was logged.
    string logFile = Path.Combine(directory, "activation.log");
    // The using block has already disposed the logger before this read. Known modes must have
    // logged a register key result of False; the unknown mode must not have.
    Assert.Equal(!throws, File.Exists(logFile) && File.ReadAllText(logFile).Contains("gdPicture register key result: False"));
  }

  [Fact]
  public void ScannedPageProcessingReportsTheStandInFailuresAndStillSavesThePage()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string source = MakeImage(directory, "png", 600, 800);
    string target = Path.Combine(directory, "page.jpg");
    var errors = new List<GdPictureError>();
    var settings = new FileProcessingSettings
    {
      DetectBarcodes = true,
      SearchBarcodeTypes = [BarcodeType.Aztec],
      DetectColorMode = true,
      DetectOcr = true,
      ProcessDataType = ProcessDataType.Jpg,
      TargetFile = target,
    };
    // The item is passed by ref, so the assertions read whatever item ProcessFile leaves in the
    // variable.
    var item = new PictureItemInformation();

    using (var log = new Logger(directory, "scan"))
    using (var processing = new FileProcessing(log))
    {
      processing.GdPictureError += (_, e) => errors.Add(e);
      processing.ProcessFile(source, settings, ref item);
    }

    Assert.Contains(errors, e => e.Operation.Contains("Aztec") && e.Status == "NotImplemented");
    Assert.Contains(errors, e => e.Operation == "Ocr - GetOcr - SetImage");
    // The failed steps leave an empty barcode list and an OCR text that is empty rather than null.
    Assert.Empty(item.Barcodes);
    Assert.Equal(string.Empty, item.OcrText);
    Assert.Contains("GdPictureError on", File.ReadAllText(Path.Combine(directory, "scan.log")));
    // The failures are reported through the event and the log without stopping the page from being
    // written.
    Assert.True(File.Exists(target));

    // A step that throws (text alignment without its OCR settings) fails the call.
    settings.AlignText = true;
    using (var log = new Logger(directory, "align"))
    using (var processing = new FileProcessing(log))
      Assert.ThrowsAny<Exception>(() => processing.ProcessFile(source, settings, ref item));
  }

  // DocumentGenerator's searchable PDF: OCR in place. The stand-in cannot save a loaded PDF, so the input must stay.
  [Fact]
  public void PdfOcrInPlaceKeepsTheInputWhenTheResultCannotBeSaved()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string pdf = Path.Combine(directory, "scan.pdf");
    using (var stream = File.OpenWrite(pdf))
    using (var document = SKDocument.CreatePdf(stream))
    {
      // One blank page of 595 x 842 points, which is the A4 size.
      document.BeginPage(595, 842).Clear(SKColors.White);
      document.EndPage();
    }
    byte[] original = File.ReadAllBytes(pdf);

    using (var log = new Logger(directory, "ocr"))
      new Ocr(log, LicenseMode.ImagingPro).OcrPdfPages(pdf, OcrTrainedData.Tessdata);

    // A byte-for-byte match shows that the file was not rewritten.
    Assert.Equal(original, File.ReadAllBytes(pdf));
  }
}
