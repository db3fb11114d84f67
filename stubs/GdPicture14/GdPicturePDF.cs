// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry). GdPicturePDF with only the members 001, 010 and 014 call. New documents (pages,
// fonts, text, images, Aztec barcodes, document info, saving) are built with PDFsharp; loaded
// documents are read with PdfPig (page count, page text, rendering a page into an image).
// Members only 010's OCR, splitting, compression and scan-to-PDF paths call return
// GdPictureStatus.NotImplemented and do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using GdPicture14.Imaging;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.UniversalAccessibility;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace GdPicture14
{
  public class GdPicturePDF : IDisposable
  {
    public delegate void BeforePageOcrEventHandler(int pageNo, ref bool cancel);
    public delegate void OcrPagesProgressEventHandler(GdPictureStatus status, int pageNo, int pageProcessed, int pageCount, ref bool cancel);
    public delegate void OcrPagesDoneEventHandler(GdPictureStatus status);

    /// <summary>Never raised: this stand-in does no OCR.</summary>
    public event BeforePageOcrEventHandler BeforePageOcr;
    public event OcrPagesProgressEventHandler OcrPagesProgress;
    public event OcrPagesDoneEventHandler OcrPagesDone;

    private const double PointsPerMillimeter = 72.0 / 25.4;
    // 001 sizes Aztec modules in pixels at 96 dpi (it converts them with 25.4 / 96 mm per pixel).
    private const double PointsPerPixel = 72.0 / 96.0;
    private const int PageSizeA4 = 9;

    private GdPictureStatus _stat = GdPictureStatus.OK;

    // document being built
    private PdfDocument _doc;
    private PdfPage _page;
    private XGraphics _gfx;
    private bool _topLeft;
    private bool _millimeter;
    private double _textSize = 12;
    private int _resourceCounter;
    private readonly Dictionary<string, (string Family, XFontStyleEx Style)> _fonts = new();
    private readonly Dictionary<string, XImage> _images = new();
    private XGraphics _measure;

    // document loaded from a file
    private UglyToad.PdfPig.PdfDocument _loaded;
    private int _selectedPage;

    public GdPicturePDF()
    {
      FontMapper.Install();
    }

    public GdPictureStatus GetStat() => _stat;

    private GdPictureStatus Set(GdPictureStatus status) => _stat = status;

    private T Fail<T>(T value, GdPictureStatus status = GdPictureStatus.GenericError)
    {
      _stat = status;
      return value;
    }

    #region new document

    public GdPictureStatus NewPDF() => NewPDF(PdfConformance.PDF);

    /// <summary>PDF/A conformance levels make PDFsharp write a PDF/A document; any other level gives a plain PDF.</summary>
    public GdPictureStatus NewPDF(PdfConformance conformance)
    {
      CloseDocument();
      _doc = new PdfDocument();
      if (conformance >= PdfConformance.PDF_A_1a && conformance <= PdfConformance.PDF_A_4f)
      {
        _doc.SetPdfA();
      }
      _topLeft = false;
      _millimeter = false;
      return Set(GdPictureStatus.OK);
    }

    public GdPictureStatus SetOrigin(PdfOrigin origin)
    {
      if (origin != PdfOrigin.PdfOriginTopLeft) return Set(GdPictureStatus.GenericError);
      _topLeft = true;
      return Set(GdPictureStatus.OK);
    }

    public GdPictureStatus SetMeasurementUnit(PdfMeasurementUnit unit)
    {
      if (unit != PdfMeasurementUnit.PdfMeasurementUnitMillimeter) return Set(GdPictureStatus.GenericError);
      _millimeter = true;
      return Set(GdPictureStatus.OK);
    }

    public GdPictureStatus SetAuthor(string author) => SetInfo(i => i.Author = author ?? string.Empty);
    public GdPictureStatus SetCreator(string creator) => SetInfo(i => i.Creator = creator ?? string.Empty);
    public GdPictureStatus SetKeywords(string keywords) => SetInfo(i => i.Keywords = keywords ?? string.Empty);
    public GdPictureStatus SetProducer(string producer) => SetInfo(i => i.Elements.SetString("/Producer", producer ?? string.Empty));
    public GdPictureStatus SetSubject(string subject) => SetInfo(i => i.Subject = subject ?? string.Empty);
    public GdPictureStatus SetTitle(string title) => SetInfo(i => i.Title = title ?? string.Empty);

    private GdPictureStatus SetInfo(Action<PdfDocumentInformation> set)
    {
      // Editing a loaded document is not part of this stand-in.
      if (_doc == null) return Set(_loaded != null ? GdPictureStatus.NotImplemented : GdPictureStatus.GenericError);
      set(_doc.Info);
      return Set(GdPictureStatus.OK);
    }

    public GdPictureStatus EnableCompression(bool enable)
    {
      if (_doc == null) return Set(_loaded != null ? GdPictureStatus.NotImplemented : GdPictureStatus.GenericError);
      _doc.Options.CompressContentStreams = enable;
      return Set(GdPictureStatus.OK);
    }

    /// <summary>Adds a page of the given size in the current unit and makes it the page drawn on.</summary>
    public GdPictureStatus NewPage(float width, float height)
    {
      if (_doc == null || width <= 0 || height <= 0) return Set(GdPictureStatus.GenericError);
      EndPageGraphics();
      _page = _doc.AddPage();
      _page.Width = XUnit.FromPoint(width * UnitToPoint);
      _page.Height = XUnit.FromPoint(height * UnitToPoint);
      _gfx = XGraphics.FromPdfPage(_page);
      BeginPageContent();
      _selectedPage = _doc.PageCount;
      return Set(GdPictureStatus.OK);
    }

    /// <summary>Only (PdfPageSizes)9, A4, is known to this stand-in.</summary>
    public GdPictureStatus NewPage(PdfPageSizes pageSize)
    {
      if ((int)pageSize != PageSizeA4) return Set(GdPictureStatus.GenericError);
      return NewPage((float)(210 * PointsPerMillimeter / UnitToPoint), (float)(297 * PointsPerMillimeter / UnitToPoint));
    }

    /// <summary>Returns the resource name of the font, or an empty string when its font file is missing.</summary>
    public string AddStandardFont(PdfStandardFont font)
    {
      string family = FontMapper.StandardFamily(font);
      if (family == null || !File.Exists(FontMapper.StandardFile((int)font))) return Fail(string.Empty);
      return AddFont(family, XFontStyleEx.Regular);
    }

    public string AddTrueTypeFontFromFile(string fontFile, bool bold, bool italic) => AddTrueTypeFontFromFile(fontFile, bold, italic, true);

    /// <summary>PDFsharp always embeds (a subset of) the font, so embedded is true in any case.</summary>
    public string AddTrueTypeFontFromFile(string fontFile, bool bold, bool italic, bool embedded)
    {
      if (string.IsNullOrEmpty(fontFile) || !File.Exists(fontFile)) return Fail(string.Empty);
      var style = bold && italic ? XFontStyleEx.BoldItalic : bold ? XFontStyleEx.Bold : italic ? XFontStyleEx.Italic : XFontStyleEx.Regular;
      string family = FontMapper.FileFamily(fontFile);
      try
      {
        // Reading the font once here reports a broken file at this point, as the caller checks GetStat.
        _ = NewFont(family, style, 10);
      }
      catch (Exception)
      {
        return Fail(string.Empty);
      }
      return AddFont(family, style);
    }

    private string AddFont(string family, XFontStyleEx style)
    {
      if (_doc == null) return Fail(string.Empty);
      string name = "F" + ++_resourceCounter;
      _fonts[name] = (family, style);
      _stat = GdPictureStatus.OK;
      return name;
    }

    private static XFont NewFont(string family, XFontStyleEx style, double size)
      => new XFont(family, size, style, new XPdfFontOptions(PdfFontEncoding.Unicode));

    private XFont GetFont(string fontResName, double size)
      => fontResName != null && _fonts.TryGetValue(fontResName, out var f) ? NewFont(f.Family, f.Style, size) : null;

    /// <summary>Text size in points for the text drawn from now on.</summary>
    public GdPictureStatus SetTextSize(float textSize)
    {
      if (textSize <= 0) return Set(GdPictureStatus.GenericError);
      _textSize = textSize;
      return Set(GdPictureStatus.OK);
    }

    /// <summary>Draws text with its baseline starting at (x, y).</summary>
    public GdPictureStatus DrawText(string fontResName, float x, float y, string text) => DrawRotatedText(fontResName, x, y, text, 0);

    /// <summary>Draws text with its baseline starting at (x, y), turned counter-clockwise by angle degrees about that point.</summary>
    public GdPictureStatus DrawRotatedText(string fontResName, float x, float y, string text, float angle)
    {
      var font = GetFont(fontResName, _textSize);
      if (_gfx == null || font == null) return Set(GdPictureStatus.GenericError);
      if (string.IsNullOrEmpty(text)) return Set(GdPictureStatus.OK);
      var point = new XPoint(ToX(x), ToY(y));
      var state = _gfx.Save();
      if (angle != 0)
      {
        // The page runs downwards here, so a counter-clockwise turn is a negative angle.
        _gfx.RotateAtTransform(-angle, point);
      }
      _gfx.DrawString(text, font, XBrushes.Black, point, XStringFormats.BaseLineLeft);
      _gfx.Restore(state);
      return Set(GdPictureStatus.OK);
    }

    /// <summary>
    /// Draws text into the box, keeping its line breaks and wrapping words at the box width, from the box's top
    /// left; lines that do not fit below the box are left out. With autoFontSize the text size is lowered until the
    /// whole text fits.
    /// </summary>
    public GdPictureStatus DrawTextBox(string fontResName, float left, float top, float right, float bottom,
      TextAlignment alignment, TextAlignment verticalAlignment, string text, bool autoFontSize)
    {
      if (_gfx == null || GetFont(fontResName, _textSize) == null) return Set(GdPictureStatus.GenericError);
      double x0 = Math.Min(ToX(left), ToX(right)), x1 = Math.Max(ToX(left), ToX(right));
      double y0 = Math.Min(ToY(top), ToY(bottom)), y1 = Math.Max(ToY(top), ToY(bottom));
      double size = _textSize;
      XFont font;
      List<string> lines;
      while (true)
      {
        font = GetFont(fontResName, size);
        lines = WrapLines(text ?? string.Empty, font, x1 - x0);
        if (!autoFontSize || size <= 1 || lines.Count * font.GetHeight() <= y1 - y0) break;
        size -= 1;
      }
      double lineHeight = font.GetHeight();
      double y = y0;
      foreach (var line in lines)
      {
        if (y + lineHeight > y1) break;
        _gfx.DrawString(line, font, XBrushes.Black, new XPoint(x0, y), XStringFormats.TopLeft);
        y += lineHeight;
      }
      return Set(GdPictureStatus.OK);
    }

    private List<string> WrapLines(string text, XFont font, double width)
    {
      var lines = new List<string>();
      foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n'))
      {
        string line = string.Empty;
        foreach (var word in paragraph.Split(' '))
        {
          string candidate = line.Length == 0 ? word : line + " " + word;
          if (line.Length > 0 && Measure().MeasureString(candidate, font).Width > width)
          {
            lines.Add(line);
            line = word;
          }
          else
          {
            line = candidate;
          }
        }
        lines.Add(line);
      }
      return lines;
    }

    /// <summary>Width of the text at the given size (points) in the current unit; it scales with the size.</summary>
    public float GetTextWidth(string fontResName, float textSize, string text)
    {
      if (!_fonts.ContainsKey(fontResName ?? string.Empty)) return Fail(0f);
      _stat = GdPictureStatus.OK;
      if (textSize <= 0 || string.IsNullOrEmpty(text)) return 0f;
      double width = Measure().MeasureString(text, GetFont(fontResName, textSize)).Width;
      return (float)(width / UnitToPoint);
    }

    private XGraphics Measure()
      => _measure ??= XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);

    /// <summary>Adds a JPEG file as image resource; returns its resource name, or an empty string on failure.</summary>
    public string AddJpegImageFromFile(string imagePath)
    {
      if (_doc == null || string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath)) return Fail(string.Empty);
      try
      {
        var image = XImage.FromFile(imagePath);
        string name = "Im" + ++_resourceCounter;
        _images[name] = image;
        _stat = GdPictureStatus.OK;
        return name;
      }
      catch (Exception)
      {
        return Fail(string.Empty);
      }
    }

    /// <summary>Draws an image resource into the box whose top left corner (bottom left with the PDF origin) is (x, y).</summary>
    public GdPictureStatus DrawImage(string imageResName, float x, float y, float width, float height)
    {
      if (_gfx == null || imageResName == null || !_images.TryGetValue(imageResName, out var image)) return Set(GdPictureStatus.GenericError);
      double w = width * UnitToPoint, h = height * UnitToPoint;
      _gfx.DrawImage(image, ToX(x), _topLeft ? ToY(y) : ToY(y) - h, w, h);
      return Set(GdPictureStatus.OK);
    }

    /// <summary>
    /// Draws an Aztec symbol (ZXing.Net) with its top left corner (bottom left with the PDF origin) at (x, y).
    /// moduleSize and quietZone are in pixels at 96 dpi, as GdPictureImaging.BarcodeAztecGetSize measures them.
    /// </summary>
    public GdPictureStatus DrawBarcodeAztec(string data, BarcodeAztecCodeVersion version, int eccPercent, int quietZone,
      int moduleSize, float x, float y, GdPictureColor color)
    {
      if (_gfx == null || moduleSize <= 0) return Set(GdPictureStatus.GenericError);
      ZXing.Common.BitMatrix matrix;
      try
      {
        matrix = AztecSymbol.Encode(data, ref version, eccPercent);
      }
      catch (Exception)
      {
        return Set(GdPictureStatus.GenericError);
      }
      double module = moduleSize * PointsPerPixel;
      double side = (matrix.Width + 2 * quietZone) * module;
      double left = ToX(x) + quietZone * module;
      double top = (_topLeft ? ToY(y) : ToY(y) - side) + quietZone * module;
      var brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
      for (int row = 0; row < matrix.Height; row++)
      {
        int col = 0;
        while (col < matrix.Width)
        {
          if (!matrix[col, row]) { col++; continue; }
          int start = col;
          while (col < matrix.Width && matrix[col, row]) col++;
          _gfx.DrawRectangle(brush, left + start * module, top + row * module, (col - start) * module, module);
        }
      }
      return Set(GdPictureStatus.OK);
    }

    public GdPictureStatus SaveToFile(string filePath) => SaveToFile(filePath, false);

    /// <summary>Saves the document built with NewPDF. Saving a loaded document (unchanged here) is not part of this stand-in.</summary>
    public GdPictureStatus SaveToFile(string filePath, bool packDocument)
    {
      if (_doc == null) return Set(_loaded != null ? GdPictureStatus.NotImplemented : GdPictureStatus.GenericError);
      try
      {
        EndPageGraphics();
        _doc.Save(filePath);
        return Set(GdPictureStatus.OK);
      }
      catch (Exception)
      {
        // A failed save leaves no partial file behind.
        if (File.Exists(filePath)) File.Delete(filePath);
        return Set(GdPictureStatus.GenericError);
      }
    }

    private double UnitToPoint => _millimeter ? PointsPerMillimeter : 1.0;

    private double ToX(double x) => x * UnitToPoint;

    private double ToY(double y) => _topLeft ? y * UnitToPoint : _page.Height.Point - y * UnitToPoint;

    /// <summary>
    /// PDFsharp writes PDF/A documents as tagged PDF, where drawing has to happen inside the structure; the page's
    /// content is marked as one artifact there (the layout comes from the caller, not from a document structure).
    /// </summary>
    private void BeginPageContent()
    {
      if (_doc.IsPdfA) UAManager.ForDocument(_doc).StructureBuilder.BeginArtifact();
    }

    private void EndPageGraphics()
    {
      if (_gfx != null && _doc != null && _doc.IsPdfA) UAManager.ForDocument(_doc).StructureBuilder.End();
      _gfx?.Dispose();
      _gfx = null;
    }

    #endregion

    #region loaded document

    public GdPictureStatus LoadFromFile(string filePath) => LoadFromFile(filePath, false);

    /// <summary>Opens a PDF for reading; page 1 is selected.</summary>
    public GdPictureStatus LoadFromFile(string filePath, bool loadInMemory)
    {
      CloseDocument();
      if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return Set(GdPictureStatus.GenericError);
      try
      {
        _loaded = UglyToad.PdfPig.PdfDocument.Open(File.ReadAllBytes(filePath));
        _selectedPage = _loaded.NumberOfPages > 0 ? 1 : 0;
        return Set(GdPictureStatus.OK);
      }
      catch (Exception)
      {
        _loaded = null;
        return Set(GdPictureStatus.GenericError);
      }
    }

    public int GetPageCount()
    {
      if (_loaded != null) return Ok(_loaded.NumberOfPages);
      if (_doc != null) return Ok(_doc.PageCount);
      return Fail(0);
    }

    private T Ok<T>(T value)
    {
      _stat = GdPictureStatus.OK;
      return value;
    }

    /// <summary>Pages count from 1; another number fails and keeps the selected page.</summary>
    public GdPictureStatus SelectPage(int page)
    {
      if (page < 1 || page > GetPageCount()) return Set(GdPictureStatus.GenericError);
      _selectedPage = page;
      if (_doc != null)
      {
        EndPageGraphics();
        _page = _doc.Pages[page - 1];
        _gfx = XGraphics.FromPdfPage(_page, XGraphicsPdfPageOptions.Append);
        BeginPageContent();
      }
      return Set(GdPictureStatus.OK);
    }

    /// <summary>Text of the selected page of a loaded document (its text layer, read with PdfPig).</summary>
    public string GetPageText()
    {
      if (_loaded == null || _selectedPage < 1) return Fail(string.Empty);
      try
      {
        return Ok(ContentOrderTextExtractor.GetText(_loaded.GetPage(_selectedPage)));
      }
      catch (Exception)
      {
        return Fail(string.Empty);
      }
    }

    public int RenderPageToGdPictureImage(float dpi, bool renderFormFields) => RenderPageToGdPictureImage(dpi, renderFormFields, default);

    /// <summary>
    /// Renders the selected page of a loaded document into a new image and returns its id (0 on failure). The page's
    /// paths, images and text (drawn with the mapped standard fonts) are rendered in 32-bit colour whatever pixelFormat.
    /// </summary>
    public int RenderPageToGdPictureImage(float dpi, bool renderFormFields, GdPicturePixelFormat pixelFormat)
    {
      if (_loaded == null)
      {
        // Rendering a document that is being built is not part of this stand-in.
        return Fail(0, _doc != null ? GdPictureStatus.NotImplemented : GdPictureStatus.GenericError);
      }
      if (_selectedPage < 1 || dpi <= 0) return Fail(0);
      try
      {
        var bitmap = PageRenderer.Render(_loaded.GetPage(_selectedPage), dpi);
        return Ok(ImageStore.Add(new GdImage { Bitmap = bitmap, DpiX = dpi, DpiY = dpi, BitDepth = 32 }));
      }
      catch (Exception)
      {
        return Fail(0);
      }
    }

    public int RenderPageToGdPictureImageEx(float dpi, bool renderFormFields, GdPicturePixelFormat pixelFormat)
      => RenderPageToGdPictureImage(dpi, renderFormFields, pixelFormat);

    #endregion

    public GdPictureStatus CloseDocument()
    {
      EndPageGraphics();
      _measure?.Dispose();
      _measure = null;
      _doc?.Dispose();
      _doc = null;
      _page = null;
      _loaded?.Dispose();
      _loaded = null;
      _fonts.Clear();
      _images.Clear();
      _selectedPage = 0;
      return Set(GdPictureStatus.OK);
    }

    public void Dispose()
    {
      CloseDocument();
    }

    #region not carried out by this stand-in (OCR, splitting, compression, scan-to-PDF, metadata editing)

    public PdfConformance GetPDFAConformance() => Fail(PdfConformance.Unknown, GdPictureStatus.NotImplemented);

    public GdPictureStatus ClonePage(GdPicturePDF fromPdf, int page) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus RemoveUnusedResources() => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetCompressionForBitonalImage(PdfCompression compression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetCompressionForColorImage(PdfCompression compression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetJpeg2000Quality(int quality) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetMRCImageBackgroundResolution(float resolution) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetMRCPreserveSmoothing(bool preserveSmoothing) => Set(GdPictureStatus.NotImplemented);

    public bool IsPageImage(bool ignoreInvisibleText) => Fail(false, GdPictureStatus.NotImplemented);

    public int ExtractPageImage(int imageNo) => Fail(0, GdPictureStatus.NotImplemented);

    public string GetPageImageResName(int imageIdx) => Fail(string.Empty, GdPictureStatus.NotImplemented);

    public GdPictureStatus ReplaceImageMRC(string imageResName, int imageId) => Set(GdPictureStatus.NotImplemented);

    public string AddImageFromGdPictureImage(int imageId, bool imageMask, bool drawImage) => Fail(string.Empty, GdPictureStatus.NotImplemented);

    public GdPictureStatus AddImageFromGdPictureImage(int imageId, PdfAdvancedImageCompression advancedCompression) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetCustomPDFInformation(string key, string value) => Set(GdPictureStatus.NotImplemented);

    public string GetMetadata() => Fail(string.Empty, GdPictureStatus.NotImplemented);

    public GdPictureStatus SetMetadata(string xmp) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus EmbedFile(Stream data, string fileName, string description, string mimeType, string relationship)
      => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetViewerPageMode(PdfViewerPageMode pageMode) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetViewerLayoutMode(PdfViewerLayoutMode layoutMode) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SetViewerPreference(PdfViewerPreference preference, bool value) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus SaveToFile(string filePath, PdfEncryption encryption, string userPassword, string ownerPassword,
      bool canPrint, bool canModify, bool canCopy, bool canAddNotes, bool canFillFields, bool canCopyAccess, bool canAssemble, bool canPrintFull)
      => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus OcrPage(string dictionary, string dictionaryPath, string charWhiteList, float dpi) => Set(GdPictureStatus.NotImplemented);

    public GdPictureStatus OcrPages(string pageRange, int threadCount, string dictionary, string dictionaryPath, string charWhiteList,
      float dpi, OCRMode ocrMode, int timeout, bool writeOcrText) => Set(GdPictureStatus.NotImplemented);

    #endregion
  }
}
