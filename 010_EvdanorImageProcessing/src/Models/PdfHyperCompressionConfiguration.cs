/*
 * Options for MRC hyper-compression of PDFs. The defaults are a 100 dpi background, CCITT4 for
 * bitonal images and JPEG 2000 at quality 60 for colour images.
 */
using GdPicture14;

namespace Evdanor.ImageProcessing.Models
{
  public class PdfHyperCompressionConfiguration
  {
    public int? MrcImageBackgroundResolution { get; set; } = 100;
    public bool? MrcCPreserveSmoothing { get; set; } = false;
    public PdfCompression? CompressionForBitonalImage { get; set; } = PdfCompression.PdfCompressionCCITT4;
    public PdfCompression? CompressionForColorImage { get; set; } = PdfCompression.PdfCompressionJPEG2000;
    public int? Jpeg2000Quality { get; set; } = 60;
  }
}
