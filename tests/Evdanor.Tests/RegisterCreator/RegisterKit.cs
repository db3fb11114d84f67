using Evdanor.IndexCreator.Components;
using Evdanor.Logging;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Models;
using GdPicture14;
using SkiaSharp;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using ZXing;
using ZXing.Aztec;
using ZXing.Common;

namespace Evdanor.Tests.RegisterCreator;

// What the register tests share: the TOC file as 014 App keeps it, ticking a selection, and reading a PDF back.
static class RegisterKit
{
  public static readonly Version AppVersion = new(1, 2, 3, 4);

  // 014 App.InitTocFile: create the default TOC file, then read it (CreatePdfViewModel reads it per generator).
  public static RegisterContentManager TocManager(Logger log, string dir)
  {
    string file = Path.Combine(dir, "evdanor.IndexCreator_texts.xml");
    if (!File.Exists(file)) RegisterContentManager.CreateDefaultTocFile(log, file);
    var manager = new RegisterContentManager(log);
    manager.ReadTocFile(file);
    return manager;
  }

  // The user ticks every element; the tree gets its parents as StructureSelectionViewModel sets them.
  public static List<StructureSelection> Ticked(List<StructureSelection> selection, Logger log)
  {
    var converter = new StructureConverter(log);
    foreach (var root in selection) converter.SetParentsRecursive(root);
    void Tick(IEnumerable<StructureSelection> nodes)
    {
      foreach (var node in nodes) { node.IsChecked = true; Tick(node.Childs); }
    }
    Tick(selection);
    return selection;
  }

  public static List<string> PageTexts(string pdf)
  {
    using var document = PdfDocument.Open(pdf);
    return document.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToList();
  }

  // Where the tab label starts: the first letter not drawn horizontally.
  public static double TabY(string pdf, int page)
  {
    using var document = PdfDocument.Open(pdf);
    return document.GetPage(page).Letters.First(l => l.TextOrientation != TextOrientation.Horizontal).StartBaseLine.Y;
  }

  public static int ImageCount(string pdf, int page)
  {
    using var document = PdfDocument.Open(pdf);
    return document.GetPage(page).GetImages().Count();
  }

  // Renders the page as the program's preview does and reads the top Aztec code.
  public static string Barcode(string pdf, int page)
  {
    using var gdPdf = new GdPicturePDF();
    gdPdf.LoadFromFile(pdf);
    gdPdf.SelectPage(page);
    int imageId = gdPdf.RenderPageToGdPictureImage(150, false);
    string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
    using (var imaging = new GdPictureImaging()) imaging.SaveAsPNG(imageId, png);
    using var bitmap = SKBitmap.Decode(png);
    // The reader looks from the middle of the image: cut out the code drawn at 28 mm / 11 mm.
    int Px(double mm) => (int)(mm / 25.4 * 150);
    using var top = new SKBitmap();
    bitmap.ExtractSubset(top, SKRectI.Create(Px(18), Px(3), Px(50), Px(50)));
    using var copy = top.Copy(SKColorType.Bgra8888);
    var source = new RGBLuminanceSource(copy.Bytes, copy.Width, copy.Height, RGBLuminanceSource.BitmapFormat.BGRA32);
    return new AztecReader().decode(new BinaryBitmap(new HybridBinarizer(source)))?.Text;
  }
}
