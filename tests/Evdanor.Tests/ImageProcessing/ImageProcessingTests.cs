using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging;
using Evdanor.Models.Common.Workflow;
using SkiaSharp;
using Xunit;

namespace Evdanor.Tests.ImageProcessing;

public class ImageProcessingTests
{
  private static string MakeImage(string directory, SKEncodedImageFormat format, int width, int height)
  {
    using var bitmap = new SKBitmap(width, height);
    using (var canvas = new SKCanvas(bitmap))
    {
      canvas.Clear(SKColors.White);
      canvas.DrawRect(10, 10, width / 2, height / 2, new SKPaint { Color = SKColors.DarkBlue });
    }
    string file = Path.Combine(directory, "source." + format.ToString().ToLower());
    using var data = bitmap.Encode(format, 90);
    File.WriteAllBytes(file, data.ToArray());
    return file;
  }

  // LogoHandler.ConvertSelectedLogo: each side clamped to 1000 x 500, JPEG out at 300 dpi, KeepWidth.
  [Theory]
  [InlineData(SKEncodedImageFormat.Png, 2000, 600, 1000, 300)]
  [InlineData(SKEncodedImageFormat.Jpeg, 400, 900, 222, 500)]
  public void LogoIsConvertedToJpegWithinTheAskedSizeKeepingItsAspect(SKEncodedImageFormat format, int width, int height, int expectedWidth, int expectedHeight)
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using var log = new Logger(directory, "logo");
    string source = MakeImage(directory, format, width, height);
    string target = Path.Combine(directory, "temp.jpg");
    var converter = new ImageConverter(log, new ImageDimensionHelper(), new ColorModeHelper(log), LicenseMode.RegisterCreator);

    bool success = converter.ConvertFile(source, target, FileExtension.Jpeg, 300, Math.Min(width, 1000), Math.Min(height, 500),
      keepAspect: KeepAspectType.KeepWidth);

    Assert.True(success);
    using var codec = SKCodec.Create(target);
    Assert.Equal(SKEncodedImageFormat.Jpeg, codec.EncodedFormat);
    Assert.InRange(codec.Info.Width, expectedWidth - 1, expectedWidth + 1);
    Assert.InRange(codec.Info.Height, expectedHeight - 1, expectedHeight + 1);
  }

  [Theory]
  [InlineData(LicenseMode.Trial, false)]
  [InlineData(LicenseMode.Live, false)]
  [InlineData(LicenseMode.ImagingPro, true)]
  public void ActivationRegistersKnownModesAndThrowsForOthers(LicenseMode mode, bool throws)
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using (var log = new Logger(directory, "activation"))
    {
      var activation = new GdPictureActivation(log);
      if (throws)
      {
        var ex = Assert.Throws<Exception>(() => activation.ActivateGdPicture(mode));
        Assert.Contains($"Mode: '{mode}'", ex.Message);
      }
      else
      {
        activation.ActivateGdPicture(mode);
      }
    }

    // The log file exists only once something was logged.
    string logFile = Path.Combine(directory, "activation.log");
    Assert.Equal(!throws, File.Exists(logFile) && File.ReadAllText(logFile).Contains("gdPicture register key result: False"));
  }

  [Fact]
  public void ScannedPageProcessingReportsTheStandInFailuresAndStillSavesThePage()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string source = MakeImage(directory, SKEncodedImageFormat.Png, 600, 800);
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
    var item = new PictureItemInformation();

    using (var log = new Logger(directory, "scan"))
    using (var processing = new FileProcessing(log))
    {
      processing.GdPictureError += (_, e) => errors.Add(e);
      processing.ProcessFile(source, settings, ref item);
    }

    Assert.Contains(errors, e => e.Operation.Contains("Aztec") && e.Status == "NotImplemented");
    Assert.Contains(errors, e => e.Operation == "Ocr - GetOcr - SetImage");
    Assert.Empty(item.Barcodes);
    Assert.Equal(string.Empty, item.OcrText);
    Assert.Contains("GdPictureError on", File.ReadAllText(Path.Combine(directory, "scan.log")));
    Assert.True(File.Exists(target));
  }
}
