// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry). Internal helpers: the image table behind the integer image ids, the font mapping for
// PDFsharp and the page renderer, and the Aztec encoding through ZXing.Net.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using PdfSharp.Fonts;
using SkiaSharp;

namespace GdPicture14
{
  /// <summary>One image behind an image id.</summary>
  internal sealed class GdImage
  {
    public SKBitmap Bitmap;
    public float DpiX = 96;
    public float DpiY = 96;
    public DocumentFormat Format;
    public int BitDepth = 32;
  }

  /// <summary>Image ids are process-wide, as 010 hands an id from one GdPictureImaging instance to another.</summary>
  internal static class ImageStore
  {
    private static readonly ConcurrentDictionary<int, GdImage> Images = new();
    private static int _lastId;

    public static int Add(GdImage image)
    {
      int id = Interlocked.Increment(ref _lastId);
      Images[id] = image;
      return id;
    }

    public static GdImage Get(int id) => Images.TryGetValue(id, out var image) ? image : null;

    public static bool Release(int id)
    {
      if (!Images.TryRemove(id, out var image)) return false;
      image.Bitmap?.Dispose();
      return true;
    }
  }

  /// <summary>
  /// Maps the standard PDF fonts to the Liberation fonts (Debian package fonts-liberation) or, on Windows, to
  /// Arial, Times New Roman and Courier New, and TrueType files added by path; PDFsharp 6 reads fonts through this.
  /// </summary>
  internal sealed class FontMapper : IFontResolver
  {
    private const string StandardPrefix = "GdStd:";
    private const string FilePrefix = "GdTT:";

    // Alphabetical order of the 14 standard fonts, the numbering of PdfStandardFont.
    private static readonly (string Kind, bool Bold, bool Italic)[] Standard =
    {
      ("Courier", false, false), ("Courier", true, false), ("Courier", true, true), ("Courier", false, true),
      ("Helvetica", false, false), ("Helvetica", true, false), ("Helvetica", true, true), ("Helvetica", false, true),
      ("Symbol", false, false),
      ("Times", true, false), ("Times", true, true), ("Times", false, true), ("Times", false, false),
      ("ZapfDingbats", false, false),
    };

    private static readonly object Sync = new();
    private static readonly Dictionary<string, byte[]> FontBytes = new();
    private static bool _installed;

    public static void Install()
    {
      lock (Sync)
      {
        if (_installed) return;
        if (GlobalFontSettings.FontResolver == null)
        {
          GlobalFontSettings.FontResolver = new FontMapper();
        }
        _installed = true;
      }
    }

    /// <summary>Family name of a standard font for XFont, or null for a number outside the 14.</summary>
    public static string StandardFamily(PdfStandardFont font)
    {
      int index = (int)font;
      return index >= 0 && index < Standard.Length ? StandardPrefix + index : null;
    }

    public static string StandardFile(int index)
    {
      var (kind, bold, italic) = Standard[index];
      return FindFile(kind, bold, italic);
    }

    /// <summary>Font file for a kind (Times, Helvetica, Courier; anything else gets the sans font).</summary>
    public static string FindFile(string kind, bool bold, bool italic)
    {
      if (OperatingSystem.IsWindows())
      {
        string stem = kind switch { "Times" => "times", "Courier" => "cour", _ => "arial" };
        string suffix = bold && italic ? "bi" : bold ? "bd" : italic ? "i" : "";
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), stem + suffix + ".ttf");
      }

      string family = kind switch { "Times" => "Serif", "Courier" => "Mono", _ => "Sans" };
      string style = bold && italic ? "BoldItalic" : bold ? "Bold" : italic ? "Italic" : "Regular";
      string name = $"Liberation{family}-{style}.ttf";
      foreach (var dir in new[] { "/usr/share/fonts/truetype/liberation", "/usr/share/fonts/truetype/liberation2", "/usr/share/fonts/liberation" })
      {
        string file = Path.Combine(dir, name);
        if (File.Exists(file)) return file;
      }
      return Path.Combine("/usr/share/fonts/truetype/liberation", name);
    }

    /// <summary>Family name for XFont of a TrueType file added by path.</summary>
    public static string FileFamily(string path) => FilePrefix + Path.GetFullPath(path);

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
    {
      if (familyName.StartsWith(StandardPrefix, StringComparison.Ordinal) || familyName.StartsWith(FilePrefix, StringComparison.Ordinal))
      {
        // The style is part of the face already (standard fonts) or simulated (a single TrueType file).
        bool isFile = familyName.StartsWith(FilePrefix, StringComparison.Ordinal);
        return new FontResolverInfo(familyName, isFile && bold, isFile && italic);
      }
      return null;
    }

    public byte[] GetFont(string faceName)
    {
      lock (Sync)
      {
        if (FontBytes.TryGetValue(faceName, out var bytes)) return bytes;
        string file = faceName.StartsWith(StandardPrefix, StringComparison.Ordinal)
          ? StandardFile(int.Parse(faceName.Substring(StandardPrefix.Length)))
          : faceName.Substring(FilePrefix.Length);
        bytes = File.ReadAllBytes(file);
        FontBytes[faceName] = bytes;
        return bytes;
      }
    }
  }

  internal static class AztecSymbol
  {
    /// <summary>Encodes data as an Aztec symbol; version gives the side in modules (27 = compact, 4 layers) and
    /// is set to the side of the symbol made. Falls back to the smallest symbol when the data does not fit.</summary>
    public static ZXing.Common.BitMatrix Encode(string data, ref BarcodeAztecCodeVersion version, int eccPercent)
    {
      int side = (int)version;
      // Compact symbols are 15, 19, 23 and 27 modules wide (1 to 4 layers); the encoder takes them as negative layers.
      int layers = side >= 15 && side <= 27 && (side - 11) % 4 == 0 ? -((side - 11) / 4) : 0;
      ZXing.Aztec.Internal.AztecCode code;
      try
      {
        code = ZXing.Aztec.Internal.Encoder.encode(data ?? string.Empty, eccPercent, layers);
      }
      catch (ArgumentException) when (layers != 0)
      {
        code = ZXing.Aztec.Internal.Encoder.encode(data ?? string.Empty, eccPercent, 0);
      }
      version = (BarcodeAztecCodeVersion)code.Size;
      return code.Matrix;
    }
  }
}
