/*
 * Models for barcodes. The abstract Barcode holds the encoded text and a placement rectangle, and
 * its subclasses add the GdPicture settings for writing a 1D, generic 2D, Aztec, QR or Micro QR
 * code. BarcodeInfo and BarcodePosition instead describe a barcode found on a page, with its
 * number, value, type and four corner points.
 */
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.Models.Common.Workflow;

namespace Evdanor.ImageProcessing.Models;

public abstract class Barcode
{
  /// <summary>
  /// Declared non-null but starts as null through null!, so whoever creates a barcode must assign
  /// it before the value is read.
  /// </summary>
  public string Data { get; set; } = null!;
  public int Width { get; set; }
  public int Height { get; set; }
  public int Top { get; set; }
  public int Left { get; set; }

  protected Barcode()
  {

  }
}

public class Barcode2D : Barcode
{
  public int QuietZone { get; set; }
  public int ModuleSize { get; set; }
  public float Angle { get; set; }
  public GdPictureColor FillColor { get; set; }
  public GdPictureColor BackColor { get; set; }

  public Barcode2D() : base()
  {

  }
}

public class Barcode1D : Barcode
{
  public Barcode1DWriterType BarcodeType { get; set; }
  public GdPictureColor Color { get; set; }

  public Barcode1D() : base()
  {

  }
}

public class BarcodeAztec : Barcode2D
{
  public BarcodeAztecCodeVersion BarcodeAztecCodeVersion { get; set; }
  public int EccPercent { get; set; }

  public BarcodeAztec() : base()
  {

  }
}

/// <summary>
/// QR and Micro QR derive straight from Barcode, not Barcode2D, so they repeat the quiet zone,
/// module size, angle and colour fields instead of inheriting them, and code that handles Barcode2D
/// will not match them.
/// </summary>
public class BarcodeQr : Barcode
{
  public BarcodeQREncodingMode BarcodeQrEncodingMode { get; set; }
  public BarcodeQRErrorCorrectionLevel BarcodeQrErrorCorrectionLevel { get; set; }
  public int Version { get; set; }
  public int QuietZone { get; set; }
  public int ModuleSize { get; set; }
  public float Angle { get; set; }
  public GdPictureColor FillColor { get; set; }
  public GdPictureColor BackColor { get; set; }

  public BarcodeQr() : base()
  {

  }
}

public class BarcodeMicroQr : Barcode
{
  public BarcodeQREncodingMode BarcodeQrEncodingMode { get; set; }
  public BarcodeMicroQRErrorCorrectionLevel BarcodeMicroQrErrorCorrectionLevel { get; set; }
  public int Version { get; set; }
  public int QuietZone { get; set; }
  public int ModuleSize { get; set; }
  public float Angle { get; set; }
  public GdPictureColor FillColor { get; set; }
  public GdPictureColor BackColor { get; set; }
}

public class BarcodeInfo
{
    public int Nr { get; set; }
    public string Value { get; set; } = null!;
    public BarcodeType Type { get; set; }
    public BarcodePosition Position { get; set; } = null!;

    public override string ToString()
    {
        return $"BarcodeInfo - Nr: {Nr}, Value: {Value}, Type: {Type}, Position: {Position}";
    }
};

/// <summary>
/// Stores an outline as four separate corner points, which, unlike a Left/Top/Width/Height box, can
/// describe a tilted shape.
/// </summary>
public class BarcodePosition
{
    public int X1 { get; set; }
    public int Y1 { get; set; }
    public int X2 { get; set; }
    public int Y2 { get; set; }
    public int X3 { get; set; }
    public int Y3 { get; set; }
    public int X4 { get; set; }
    public int Y4 { get; set; }

    public override string ToString()
    {
        return $"BarcodePosition - X1: {X1}, Y1: {Y1}, X2: {X2}, Y2: {Y2}, X3: {X3}, Y3: {Y3}, X4: {X4}, Y4: {Y4}";
    }
}
