// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry). GdPictureImaging with only the members 001, 010 and 014 call. Images are SkiaSharp
// bitmaps behind process-wide integer ids: loading (formats SkiaSharp decodes, e.g. JPEG, PNG, BMP,
// GIF, WebP; the first page of a TIFF through BitMiracle.LibTiff.NET; an SVG rasterised at its own
// size through Svg.Skia), new images, size, resolution, resizing, thumbnails, filled
// rectangles, saving as JPEG, PNG, PDF (PDFsharp) or to a stream, and the Aztec size (ZXing.Net)
// are real. Members only 010's scanning, OCR, barcode reading, TIFF saving and colour-reduction paths call
// return GdPictureStatus.NotImplemented and do nothing.
using System;
using System.IO;
using System.Text;
using BitMiracle.LibTiff.Classic;
using GdPicture14.Imaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using SkiaSharp;
using Svg.Skia;

namespace GdPicture14
{
  /// <summary>
  /// Each member records its outcome in _stat through Set, Fail or Ok, and GetStat reads it, so a
  /// caller checks GetStat right after the call it cares about, because the next call overwrites
  /// it. Images are looked up by id through Find, which itself sets GenericError for an unknown id.
  /// That is why members that return _stat right after a failed Find report GenericError without
  /// setting it again. Loading, creating and thumbnail members add a GdImage to ImageStore and
  /// return its id, or 0 on failure. ReleaseGdPictureImage is the only member here that removes an
  /// image.
  /// </summary>
  public class GdPictureImaging : IDisposable
  {
    private const int DefaultJpegQuality = 75;

    private GdPictureStatus _stat = GdPictureStatus.OK;

    public GdPictureStatus GetStat() => _stat;

    private GdPictureStatus Set(GdPictureStatus status) => _stat = status;

    private T Fail<T>(T value, GdPictureStatus status = GdPictureStatus.GenericError)
    {
      _stat = status;
      return value;
    }

    private T Ok<T>(T value)
    {
      _stat = GdPictureStatus.OK;
      return value;
    }

    private GdImage Find(int imageId)
    {
      var image = ImageStore.Get(imageId);
      _stat = image == null ? GdPictureStatus.GenericError : GdPictureStatus.OK;
      return image;
    }

    #region images

    public int CreateGdPictureImageFromFile(string filePath) => CreateGdPictureImageFromFile(filePath, false);

    /// <summary>Loads the first frame of an image file; returns its id, or 0 when the file cannot be read.</summary>
    public int CreateGdPictureImageFromFile(string filePath, bool directAccess)
    {
      // directAccess is ignored here: the whole first frame is decoded into memory at once, unlike
      // GdPicture, where the flag selects direct access to the file.
      if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return Fail(0);
      try
      {
        using var codec = SKCodec.Create(filePath);
        if (codec == null)
        {
          var decoded = ReadTiffOrSvg(filePath);
          return decoded == null ? Fail(0) : Ok(ImageStore.Add(new GdImage { Bitmap = decoded }));
        }
        var source = codec.Info;
        bool opaque = source.AlphaType == SKAlphaType.Opaque;
        var info = new SKImageInfo(source.Width, source.Height, SKImageInfo.PlatformColorType, opaque ? SKAlphaType.Opaque : SKAlphaType.Premul);
        var bitmap = new SKBitmap(info);
        var result = codec.GetPixels(info, bitmap.GetPixels());
        if (result != SKCodecResult.Success && result != SKCodecResult.IncompleteInput)
        {
          bitmap.Dispose();
          return Fail(0);
        }
        var image = new GdImage
        {
          Bitmap = bitmap,
          Format = codec.EncodedFormat switch
          {
            SKEncodedImageFormat.Jpeg => DocumentFormat.DocumentFormatJPEG,
            SKEncodedImageFormat.Png => DocumentFormat.DocumentFormatPNG,
            _ => default,
          },
          BitDepth = source.ColorType == SKColorType.Gray8 ? 8 : opaque ? 24 : 32,
        };
        return Ok(ImageStore.Add(image));
      }
      catch (Exception)
      {
        return Fail(0);
      }
    }

    /// <summary>The first page of a TIFF or an SVG (by the file's extension), as SkiaSharp does not read them; null otherwise.</summary>
    private static SKBitmap ReadTiffOrSvg(string filePath)
    {
      string extension = Path.GetExtension(filePath).ToLowerInvariant();
      if (extension is ".tif" or ".tiff")
      {
        using var tiff = Tiff.Open(filePath, "r");
        if (tiff == null) return null;
        int width = tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt(), height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
        var raster = new int[width * height];
        if (!tiff.ReadRGBAImageOriented(width, height, raster, Orientation.TOPLEFT)) return null;
        // Each value holds R, G, B, A from its lowest byte up: RGBA bytes in memory.
        var bitmap = new SKBitmap(new SKImageInfo(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul));
        System.Runtime.InteropServices.Marshal.Copy(raster, 0, bitmap.GetPixels(), raster.Length);
        return bitmap;
      }
      if (extension != ".svg") return null;
      using var svg = new SKSvg();
      var picture = svg.Load(filePath);
      if (picture == null || picture.CullRect.Width < 1 || picture.CullRect.Height < 1) return null;
      var image = new SKBitmap(new SKImageInfo((int)Math.Ceiling(picture.CullRect.Width), (int)Math.Ceiling(picture.CullRect.Height), SKImageInfo.PlatformColorType, SKAlphaType.Premul));
      using (var canvas = new SKCanvas(image))
      {
        canvas.Clear(SKColors.Transparent);
        canvas.DrawPicture(picture);
      }
      return image;
    }

    /// <summary>A new image of width x height pixels filled with the colour; bitDepth 24 or less makes it opaque.</summary>
    public int CreateNewGdPictureImage(int width, int height, int bitDepth, GdPictureColor backColor)
    {
      if (width <= 0 || height <= 0) return Fail(0);
      var bitmap = new SKBitmap(new SKImageInfo(width, height, SKImageInfo.PlatformColorType, bitDepth <= 24 ? SKAlphaType.Opaque : SKAlphaType.Premul));
      bitmap.Erase(ToSk(backColor));
      return Ok(ImageStore.Add(new GdImage { Bitmap = bitmap, BitDepth = bitDepth <= 24 ? 24 : 32 }));
    }

    /// <summary>The pixel format is kept as 32-bit colour by this stand-in.</summary>
    public int CreateNewGdPictureImage(int width, int height, GdPicturePixelFormat pixelFormat, GdPictureColor backColor)
      => CreateNewGdPictureImage(width, height, 32, backColor);

    public GdPictureStatus ReleaseGdPictureImage(int imageId) => Set(ImageStore.Release(imageId) ? GdPictureStatus.OK : GdPictureStatus.GenericError);

    public int GetWidth(int imageId) => Find(imageId)?.Bitmap.Width ?? 0;

    public int GetHeight(int imageId) => Find(imageId)?.Bitmap.Height ?? 0;

    public int GetBitDepth(int imageId) => Find(imageId)?.BitDepth ?? 0;

    /// <summary>Format of the file the image was loaded from (0 when it did not come from a JPEG or PNG file).</summary>
    public DocumentFormat GetImageFormat(int imageId) => Find(imageId)?.Format ?? default;

    /// <summary>Images are loaded with their first frame only, so each has one page.</summary>
    public int GetPageCount(int imageId) => Find(imageId) != null ? 1 : 0;

    /// <summary>TIFF files cannot be loaded here, so no loaded image is a multi-page TIFF.</summary>
    public bool TiffIsMultiPage(int imageId)
    {
      // Find still runs, so an unknown id sets GenericError. For a known id the answer is false
      // even when it came from a multi-page TIFF, whose first page alone was loaded, whereas
      // GdPicture reports true for such an image.
      Find(imageId);
      return false;
    }

    public GdPictureStatus SetHorizontalResolution(int imageId, float resolution)
    {
      var image = Find(imageId);
      if (image == null || resolution <= 0) return Set(GdPictureStatus.GenericError);
      image.DpiX = resolution;
      return _stat;
    }

    public GdPictureStatus SetVerticalResolution(int imageId, float resolution)
    {
      var image = Find(imageId);
      if (image == null || resolution <= 0) return Set(GdPictureStatus.GenericError);
      image.DpiY = resolution;
      return _stat;
    }

    public GdPictureStatus Resize(int imageId, int newWidth, int newHeight, GdPictureInterpolationMode interpolationMode)
    {
      var image = Find(imageId);
      if (image == null || newWidth <= 0 || newHeight <= 0) return Set(GdPictureStatus.GenericError);
      // interpolationMode is ignored by this stub: Scaled always resamples with the Mitchell cubic
      // filter, unlike GdPicture, which applies the mode passed in. The same holds for
      // ResizeWidthRatio, ResizeHeightRatio and Scale, which all end here.
      var resized = Scaled(image.Bitmap, newWidth, newHeight);
      if (resized == null) return Set(GdPictureStatus.GenericError);
      image.Bitmap.Dispose();
      image.Bitmap = resized;
      return Set(GdPictureStatus.OK);
    }

    /// <summary>Resizes to the width, the height following the aspect ratio.</summary>
    public GdPictureStatus ResizeWidthRatio(int imageId, int newWidth, GdPictureInterpolationMode interpolationMode)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      int newHeight = Math.Max(1, (int)Math.Round((double)newWidth * image.Bitmap.Height / image.Bitmap.Width));
      return Resize(imageId, newWidth, newHeight, interpolationMode);
    }

    /// <summary>Resizes to the height, the width following the aspect ratio.</summary>
    public GdPictureStatus ResizeHeightRatio(int imageId, int newHeight, GdPictureInterpolationMode interpolationMode)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      int newWidth = Math.Max(1, (int)Math.Round((double)newHeight * image.Bitmap.Width / image.Bitmap.Height));
      return Resize(imageId, newWidth, newHeight, interpolationMode);
    }

    /// <summary>Scales both sides by scalePercent per cent.</summary>
    public GdPictureStatus Scale(int imageId, float scalePercent, GdPictureInterpolationMode interpolationMode)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      int newWidth = Math.Max(1, (int)Math.Round(image.Bitmap.Width * scalePercent / 100.0));
      int newHeight = Math.Max(1, (int)Math.Round(image.Bitmap.Height * scalePercent / 100.0));
      return Resize(imageId, newWidth, newHeight, interpolationMode);
    }

    /// <summary>A new image of the source scaled to fit into width x height, keeping the aspect ratio.</summary>
    public int CreateThumbnail(int imageId, int width, int height) => Thumbnail(imageId, width, height);

    /// <summary>
    /// Gives the same result as CreateThumbnail in this stub, whereas GdPicture's HQ variant makes
    /// the thumbnail with a higher-quality filter.
    /// </summary>
    public int CreateThumbnailHQ(int imageId, int width, int height) => Thumbnail(imageId, width, height);

    private int Thumbnail(int imageId, int width, int height)
    {
      var image = Find(imageId);
      if (image == null || width <= 0 || height <= 0) return Fail(0);
      double factor = Math.Min((double)width / image.Bitmap.Width, (double)height / image.Bitmap.Height);
      var thumb = Scaled(image.Bitmap, Math.Max(1, (int)Math.Round(image.Bitmap.Width * factor)), Math.Max(1, (int)Math.Round(image.Bitmap.Height * factor)));
      if (thumb == null) return Fail(0);
      return Ok(ImageStore.Add(new GdImage { Bitmap = thumb, DpiX = image.DpiX, DpiY = image.DpiY, Format = image.Format, BitDepth = image.BitDepth }));
    }

    private static SKBitmap Scaled(SKBitmap source, int width, int height)
      => source.Resize(new SKImageInfo(width, height, source.ColorType, source.AlphaType), new SKSamplingOptions(SKCubicResampler.Mitchell));

    /// <summary>Drops the alpha channel, laying the image on white.</summary>
    public GdPictureStatus ConvertTo24BppRGB(int imageId)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      image.Bitmap = Flattened(image.Bitmap, disposeSource: true);
      image.BitDepth = 24;
      return Set(GdPictureStatus.OK);
    }

    private static SKBitmap Flattened(SKBitmap source, bool disposeSource)
    {
      var target = new SKBitmap(new SKImageInfo(source.Width, source.Height, SKImageInfo.PlatformColorType, SKAlphaType.Opaque));
      using (var canvas = new SKCanvas(target))
      {
        canvas.Clear(SKColors.White);
        canvas.DrawBitmap(source, 0, 0);
      }
      if (disposeSource) source.Dispose();
      return target;
    }

    public GdPictureStatus DrawFilledRectangle(int imageId, int left, int top, int width, int height, GdPictureColor color, bool antiAlias)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      using var canvas = new SKCanvas(image.Bitmap);
      using var paint = new SKPaint { Color = ToSk(color), Style = SKPaintStyle.Fill, IsAntialias = antiAlias };
      canvas.DrawRect(new SKRect(left, top, left + width, top + height), paint);
      return Set(GdPictureStatus.OK);
    }

    public GdPictureColor ARGBI(int alpha, int red, int green, int blue)
      => Ok(new GdPictureColor((byte)alpha, (byte)red, (byte)green, (byte)blue));

    private static SKColor ToSk(GdPictureColor color) => new SKColor(color.R, color.G, color.B, color.A);

    #endregion

    #region saving

    public GdPictureStatus SaveAsJPEG(int imageId, string filePath) => SaveAsJPEG(imageId, filePath, DefaultJpegQuality);

    public GdPictureStatus SaveAsJPEG(int imageId, string filePath, int quality) => SaveAsJPEG(imageId, filePath, quality, false);

    /// <summary>SkiaSharp writes baseline JPEG, so progressive has no effect here.</summary>
    public GdPictureStatus SaveAsJPEG(int imageId, string filePath, int quality, bool progressive)
      => SaveAsJPEG(imageId, filePath, quality, progressive, JPEGSubsamplingMode.Default);

    public GdPictureStatus SaveAsJPEG(int imageId, string filePath, int quality, bool progressive, JPEGSubsamplingMode subsampling)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      return WriteFile(filePath, EncodeJpeg(image, quality, subsampling));
    }

    public GdPictureStatus SaveAsPNG(int imageId, string filePath)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      return WriteFile(filePath, EncodePng(image));
    }

    /// <summary>One page the size of the image at its resolution, holding the image; pdfa makes it PDF/A.</summary>
    public GdPictureStatus SaveAsPDF(int imageId, string filePath, bool pdfa, string title, string creator, string author, string subject, string keywords)
    {
      var image = Find(imageId);
      if (image == null) return _stat;
      try
      {
        FontMapper.Install();
        using var document = new PdfDocument();
        if (pdfa) document.SetPdfA();
        document.Info.Title = title ?? string.Empty;
        document.Info.Creator = creator ?? string.Empty;
        document.Info.Author = author ?? string.Empty;
        document.Info.Subject = subject ?? string.Empty;
        document.Info.Keywords = keywords ?? string.Empty;
        var page = document.AddPage();
        page.Width = XUnit.FromPoint(image.Bitmap.Width * 72.0 / image.DpiX);
        page.Height = XUnit.FromPoint(image.Bitmap.Height * 72.0 / image.DpiY);
        using (var stream = new MemoryStream(EncodePng(image)))
        using (var xImage = XImage.FromStream(stream))
        using (var gfx = XGraphics.FromPdfPage(page))
        {
          gfx.DrawImage(xImage, 0, 0, page.Width.Point, page.Height.Point);
        }
        document.Save(filePath);
        return Set(GdPictureStatus.OK);
      }
      catch (Exception)
      {
        return Set(GdPictureStatus.GenericError);
      }
    }

    /// <summary>Writes the image as JPEG (encoderParameter = quality) or PNG into the stream.</summary>
    public GdPictureStatus SaveAsStream(int imageId, Stream stream, DocumentFormat imageFormat, int encoderParameter)
    {
      var image = Find(imageId);
      if (image == null || stream == null) return Set(GdPictureStatus.GenericError);
      // For PNG, encoderParameter is dropped and SkiaSharp's default compression is used, whereas
      // GdPicture reads it as the PNG compression level. Any format other than JPEG or PNG makes
      // Encode return null and the call GenericError, unlike GdPicture, which also writes other
      // formats to a stream.
      var bytes = Encode(image, imageFormat, encoderParameter);
      if (bytes == null) return Set(GdPictureStatus.GenericError);
      stream.Write(bytes, 0, bytes.Length);
      return Set(GdPictureStatus.OK);
    }

    /// <summary>The encoded JPEG or PNG bytes as a string of the characters 0 to 255 (one per byte).</summary>
    public string SaveAsString(int imageId, DocumentFormat imageFormat, int encoderParameter)
    {
      var image = Find(imageId);
      if (image == null) return null;
      var bytes = Encode(image, imageFormat, encoderParameter);
      return bytes == null ? Fail<string>(null) : Ok(Encoding.Latin1.GetString(bytes));
    }

    /// <summary>Base64 of a string of byte characters as SaveAsString gives.</summary>
    public string Encode64String(string data) => data == null ? Fail<string>(null) : Ok(Convert.ToBase64String(Encoding.Latin1.GetBytes(data)));

    private byte[] Encode(GdImage image, DocumentFormat format, int encoderParameter) => format switch
    {
      DocumentFormat.DocumentFormatJPEG => EncodeJpeg(image, encoderParameter, JPEGSubsamplingMode.Default),
      DocumentFormat.DocumentFormatPNG => EncodePng(image),
      _ => null,
    };

    private static byte[] EncodePng(GdImage image)
    {
      using var data = image.Bitmap.Encode(SKEncodedImageFormat.Png, 100);
      return data?.ToArray();
    }

    /// <summary>JPEG has no alpha, so a transparent image is laid on white first. The resolution goes into the JFIF header.</summary>
    private static byte[] EncodeJpeg(GdImage image, int quality, JPEGSubsamplingMode subsampling)
    {
      // Only Y4Cb4Cr4 and Y4Cb2Cr2 keep their own subsampling. Default, Y4Cb1Cr1 and Y4Cb2Cr0 all
      // fall back to 4:2:0, unlike GdPicture, which encodes the mode it is given.
      var downsample = subsampling switch
      {
        JPEGSubsamplingMode.Y4Cb4Cr4 => SKJpegEncoderDownsample.Downsample444,
        JPEGSubsamplingMode.Y4Cb2Cr2 => SKJpegEncoderDownsample.Downsample422,
        _ => SKJpegEncoderDownsample.Downsample420,
      };
      var bitmap = image.Bitmap.AlphaType == SKAlphaType.Opaque ? image.Bitmap : Flattened(image.Bitmap, disposeSource: false);
      try
      {
        using var pixmap = bitmap.PeekPixels();
        using var data = pixmap.Encode(new SKJpegEncoderOptions(Math.Clamp(quality, 1, 100), downsample, SKJpegEncoderAlphaOption.Ignore));
        var bytes = data?.ToArray();
        // JFIF APP0: "JFIF\0" at 6, density unit at 13 (1 = dots per inch), X and Y density at 14 and 16.
        if (bytes != null && bytes.Length > 18 && bytes[2] == 0xFF && bytes[3] == 0xE0 && Encoding.ASCII.GetString(bytes, 6, 4) == "JFIF")
        {
          int dpiX = (int)Math.Round(image.DpiX), dpiY = (int)Math.Round(image.DpiY);
          bytes[13] = 1;
          bytes[14] = (byte)(dpiX >> 8);
          bytes[15] = (byte)dpiX;
          bytes[16] = (byte)(dpiY >> 8);
          bytes[17] = (byte)dpiY;
        }
        return bytes;
      }
      finally
      {
        if (!ReferenceEquals(bitmap, image.Bitmap)) bitmap.Dispose();
      }
    }

    private GdPictureStatus WriteFile(string filePath, byte[] bytes)
    {
      if (bytes == null || string.IsNullOrEmpty(filePath)) return Set(GdPictureStatus.GenericError);
      try
      {
        File.WriteAllBytes(filePath, bytes);
        return Set(GdPictureStatus.OK);
      }
      catch (Exception)
      {
        return Set(GdPictureStatus.GenericError);
      }
    }

    #endregion

    #region barcodes

    /// <summary>
    /// Size in pixels of the Aztec symbol for the data: (side + 2 x quietZone) x moduleSize, the side in modules as the
    /// version asks (the smallest symbol when the data does not fit); version is set to the side made.
    /// </summary>
    public GdPictureStatus BarcodeAztecGetSize(string data, ref BarcodeAztecCodeVersion version, int eccPercent, int quietZone, int moduleSize,
      ref int width, ref int height)
    {
      try
      {
        var matrix = AztecSymbol.Encode(data, ref version, eccPercent);
        width = (matrix.Width + 2 * quietZone) * moduleSize;
        height = (matrix.Height + 2 * quietZone) * moduleSize;
        return Set(GdPictureStatus.OK);
      }
      catch (Exception)
      {
        return Set(GdPictureStatus.GenericError);
      }
    }

    #endregion

    #region not carried out by this stand-in (scanning, OCR, barcode reading and writing, TIFF, colour reduction)

    public GdPictureStatus SaveAsTIFF(int imageId, string filePath, TiffCompression compression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SaveAsTIFF(int imageId, string filePath, TiffCompression compression, int jpegQuality) => Set(GdPictureStatus.NotImplemented);

    public TiffCompression GetTiffCompression(int imageId) => Fail(TiffCompression.TiffCompressionUnknown, GdPictureStatus.NotImplemented);

    public GdPictureStatus TiffSelectPage(int imageId, int page) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus TiffSaveAsMultiPageFile(int imageId, string filePath, TiffCompression compression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus TiffAddToMultiPageFile(int multiPageImageId, int imageId, TiffCompression compression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus TiffCloseMultiPageFile(int imageId) => Set(GdPictureStatus.NotImplemented);

    public ImageColorSpace GetImageColorSpace(int imageId) => Fail(default(ImageColorSpace), GdPictureStatus.NotImplemented);

    public GdPictureOutputIntent ColorDetection(int imageId, bool autoConvert, bool allowPalettized, bool allowGrayscale)
      => Fail(GdPictureOutputIntent.IntentUnknown, GdPictureStatus.NotImplemented);

    public bool IsBitonal(int imageId) => Fail(false, GdPictureStatus.NotImplemented);

    public bool IsBlank(int imageId, float confidence, bool skipMargins, bool skipHolePunch, ref float computedConfidence)
      => Fail(false, GdPictureStatus.NotImplemented);

    public GdPictureStatus ConvertTo1Bpp(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppAT(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppBradley(int imageId, byte threshold) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppFast(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppOptimalOCR(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppSauvola(int imageId, float factor) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo1BppWAN(int imageId, byte threshold) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo4BppQ(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo8Bpp216(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo8BppQ(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo8BppGrayScaleAdv(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo48BppRGB(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus ConvertTo64BppPARGB(int imageId) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus CropBlackBorders(int imageId, float confidence) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus AutoDeskew(int imageId) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus RotateAngle(int imageId, float angle) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus Rotate(int imageId, GdPictureRotateFlipType rotation) => Set(GdPictureStatus.NotImplemented);
    public GdPictureStatus RemoveHolePunch(int imageId, HolePunchMargins margins) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus DrawText(int imageId, string text, float dstLeft, float dstTop, float fontSize, GdPictureFontStyle fontStyle,
      GdPictureColor textColor, string fontName) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus Barcode1DWrite(int imageId, Barcode1DWriterType barcodeType, string data, int dstLeft, int dstTop, int width, int height,
      GdPictureColor color) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus BarcodeAztecWrite(int imageId, string data, ref BarcodeAztecCodeVersion version, int eccPercent, int quietZone,
      int moduleSize, int dstLeft, int dstTop, float angle, GdPictureColor fillColor, GdPictureColor backColor) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus BarcodeQRWrite(int imageId, string data, BarcodeQREncodingMode encodingMode, BarcodeQRErrorCorrectionLevel errorCorrectionLevel,
      int version, int quietZone, int moduleSize, int dstLeft, int dstTop, float angle, GdPictureColor fillColor, GdPictureColor backColor)
      => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus BarcodeMicroQRWrite(int imageId, string data, BarcodeQREncodingMode encodingMode, BarcodeMicroQRErrorCorrectionLevel errorCorrectionLevel,
      int version, int quietZone, int moduleSize, int dstLeft, int dstTop, float angle, GdPictureColor fillColor, GdPictureColor backColor)
      => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus Barcode1DReaderDoScan(int imageId, Barcode1DReaderScanMode scanMode, Barcode1DReaderType barcodeTypes, bool checksum, int expectedCount)
      => Set(GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeCount() => Fail(0, GdPictureStatus.NotImplemented);
    public string Barcode1DReaderGetBarcodeValue(int barcodeNo) => Fail(string.Empty, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeX1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeY1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeX2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeY2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeX3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeY3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeX4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int Barcode1DReaderGetBarcodeY4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public void Barcode1DReaderClear() { }

    public GdPictureStatus BarcodeAztecReaderDoScan(int imageId, BarcodeAztecReaderScanMode scanMode, int expectedCount) => Set(GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeCount() => Fail(0, GdPictureStatus.NotImplemented);
    public string BarcodeAztecReaderGetBarcodeValue(int barcodeNo) => Fail(string.Empty, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeX1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeY1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeX2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeY2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeX3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeY3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeX4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeAztecReaderGetBarcodeY4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public void BarcodeAztecReaderClear() { }

    public GdPictureStatus BarcodeQRReaderDoScan(int imageId, BarcodeQRReaderScanMode scanMode, int expectedCount) => Set(GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeCount() => Fail(0, GdPictureStatus.NotImplemented);
    public string BarcodeQRReaderGetBarcodeValue(int barcodeNo) => Fail(string.Empty, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeX1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeY1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeX2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeY2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeX3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeY3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeX4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeQRReaderGetBarcodeY4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public void BarcodeQRReaderClear() { }

    public GdPictureStatus BarcodeMicroQRReaderDoScan(int imageId, BarcodeQRReaderScanMode scanMode, int expectedCount) => Set(GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeCount() => Fail(0, GdPictureStatus.NotImplemented);
    public string BarcodeMicroQRReaderGetBarcodeValue(int barcodeNo) => Fail(string.Empty, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeX1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeY1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeX2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeY2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeX3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeY3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeX4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodeMicroQRReaderGetBarcodeY4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public void BarcodeMicroQRReaderClear() { }

    public GdPictureStatus BarcodePDF417ReaderDoScan(int imageId, BarcodePDF417ReaderScanMode scanMode, int expectedCount) => Set(GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeCount() => Fail(0, GdPictureStatus.NotImplemented);
    public string BarcodePDF417ReaderGetBarcodeValue(int barcodeNo) => Fail(string.Empty, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeX1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeY1(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeX2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeY2(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeX3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeY3(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeX4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public int BarcodePDF417ReaderGetBarcodeY4(int barcodeNo) => Fail(0, GdPictureStatus.NotImplemented);
    public void BarcodePDF417ReaderClear() { }

    #endregion

    /// <summary>
    /// Dispose does nothing in this stub, so images made through this object stay in ImageStore
    /// until ReleaseGdPictureImage removes them. GdPicture's Dispose frees the object's resources
    /// instead.
    /// </summary>
    public void Dispose()
    {
    }
  }
}
