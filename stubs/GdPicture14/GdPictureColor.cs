// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry): the colour type 001 and 010 pass to drawing and barcode members.
namespace GdPicture14.Imaging
{
  public readonly struct GdPictureColor
  {
    public GdPictureColor(byte a, byte r, byte g, byte b)
    {
      A = a;
      R = r;
      G = g;
      B = b;
    }

    public byte A { get; }
    public byte R { get; }
    public byte G { get; }
    public byte B { get; }

    public static GdPictureColor White => new GdPictureColor(255, 255, 255, 255);
    public static GdPictureColor Black => new GdPictureColor(255, 0, 0, 0);
    public static GdPictureColor Purple => new GdPictureColor(255, 128, 0, 128);

    public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
  }
}
