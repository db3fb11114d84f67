// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry). Only the enums and members that 001, 010 and 014 use. Where a part converts one of its
// own enums into one of these by member name (GdPictureEnumHelper, EnumConverter), the names and
// values follow that part's enum, so the conversion keeps its meaning.
using System;

namespace GdPicture14
{
  public enum GdPictureStatus
  {
    OK = 0,
    GenericError = 1,
    /// <summary>Returned by every member this stand-in does not carry out (scanning, OCR, barcode reading, TIFF, compression).</summary>
    NotImplemented = 2,
  }

  /// <summary>Names and values as 008's Evdanor.Models.Enums.ImageProcessing.PdfConformance, which 010 converts by name;
  /// 014's (PdfConformance)19 is thus PDF1_7.</summary>
  public enum PdfConformance
  {
    Unknown = -1,
    PDF = 0,
    PDF_PDFAnyPDFStandard = 0,
    PDF_A_1a = 1,
    PDF_A_1b = 2,
    PDF_A_2a = 3,
    PDF_A_2u = 4,
    PDF_A_2b = 5,
    PDF_A_3a = 6,
    PDF_A_3u = 7,
    PDF_A_3b = 8,
    PDF_A_4 = 9,
    PDF_A_4e = 10,
    PDF_A_4f = 11,
    PDF1_0 = 12,
    PDF1_1 = 13,
    PDF1_2 = 14,
    PDF1_3 = 15,
    PDF1_4 = 16,
    PDF1_5 = 17,
    PDF1_6 = 18,
    PDF1_7 = 19,
    PDF2_0 = 20,
    PDF_UA_1 = 21,
  }

  /// <summary>A new document starts with the PDF origin (bottom left); 001 and 014 ((PdfOrigin)1) switch to top left.</summary>
  public enum PdfOrigin
  {
    PdfOriginTopLeft = 1,
    PDFOriginUpperLeftCorner = 1,
  }

  /// <summary>A new document measures in points; 001 and 014 ((PdfMeasurementUnit)1) switch to millimetres.</summary>
  public enum PdfMeasurementUnit
  {
    PdfMeasurementUnitMillimeter = 1,
    PDFMeasurementMillimeter = 1,
  }

  /// <summary>014 only passes (PdfPageSizes)9, which this stand-in reads as A4.</summary>
  public enum PdfPageSizes
  {
  }

  /// <summary>The 14 standard fonts numbered in alphabetical order (Courier = 0 ... ZapfDingbats = 13), so 014's
  /// (PdfStandardFont)11 is Times Italic, the font 001 lays its register pages out with.</summary>
  public enum PdfStandardFont
  {
    PDFFontHelveticaBold = 5,
    PdfStandardFontTimesItalic = 11,
  }

  public enum TextAlignment
  {
    TextAlignmentNear = 0,
  }

  public enum DocumentFormat
  {
    DocumentFormatJPEG = 1,
    DocumentFormatPNG = 2,
  }

  public enum GdPictureInterpolationMode
  {
    HighQualityBicubic = 7,
  }

  /// <summary>Names and values as 010's JpegSubsamplingMode, which ImageConverter converts by name.</summary>
  public enum JPEGSubsamplingMode
  {
    Default = 0,
    Y4Cb1Cr1 = 4096,
    Y4Cb2Cr0 = 16384,
    Y4Cb2Cr2 = 32768,
    Y4Cb4Cr4 = 65536,
  }

  /// <summary>Names and values as 010's Models.Enums.TiffCompression, which 010 converts by name.</summary>
  public enum TiffCompression
  {
    TiffCompressionUnknown = 0,
    TiffCompressionNONE = 1,
    TiffCompressionRLE = 2,
    TiffCompressionCCITT3 = 3,
    TiffCompressionCCITT4 = 4,
    TiffCompressionLZW = 5,
    TiffCompressionOJPEG = 6,
    TiffCompressionJPEG = 7,
    TiffCompressionADOBEDEFLATE = 8,
    /// <summary>ZIP in TIFF is the Adobe Deflate scheme (010's DocumentGenerator uses this name).</summary>
    TiffCompressionZIP = 8,
    TiffCompressionNEXT = 32766,
    TiffCompressionCCITTRLEW = 32771,
    TiffCompressionPACKBITS = 32773,
    TiffCompressionTHUNDERSCAN = 32809,
    TiffCompressionDEFLATE = 32946,
    TiffCompressionAUTO = 65536,
    TiffCompressionAUTO2 = 65537,
  }

  /// <summary>Names and values as 008's PdfCompression, which 010 converts by name.</summary>
  public enum PdfCompression
  {
    PdfCompressionUnknown = -1,
    PdfCompressionNone = 0,
    PdfCompressionFlate = 1,
    PdfCompressionCCITT4 = 2,
    PdfCompressionJPEG = 3,
    PdfCompressionJBIG2 = 4,
    PdfCompressionJPEG2000 = 5,
  }

  /// <summary>Names and values as 008's PdfAdvancedImageCompression, which 010 converts by name.</summary>
  public enum PdfAdvancedImageCompression
  {
    PdfAdvancedImageCompressionNone = 0,
    PdfAdvancedImageCompressionColorDetection = 1,
    PdfAdvancedImageCompressionMRC = 2,
  }

  /// <summary>Names and values as 008's PdfEncryption, which 010 parses by name.</summary>
  public enum PdfEncryption
  {
    PdfEncryptionNone = 0,
    PdfEncryption40BitRC4 = 1,
    PdfEncryption128BitRC4 = 2,
    PdfEncryption128BitAES = 3,
    PdfEncryption256BitAES = 4,
    PdfEncryption256BitAES2 = 5,
  }

  public enum PdfViewerPageMode
  {
    PdvpmUserDefined = 0,
  }

  public enum PdfViewerLayoutMode
  {
    PdvlmSinglePage = 0,
  }

  public enum PdfViewerPreference
  {
    PdvpCenterWindow = 0,
    PdvpDisplayDocTitle = 1,
    PdvpFitWindow = 2,
    PdvpHideMenuBar = 3,
    PdvpHideToolbar = 4,
    PdvpHideWindowUi = 5,
  }

  public enum PDFReducerPDFVersion
  {
  }

  public enum PDFReducerImageQuality
  {
  }

  public enum OCRMode
  {
    OCR = 0,
    OCRStandard = 1,
    FULL_PAGE = 2,
    FULL_PAGE_SEGMENTED = 3,
  }

  public enum OCRLanguage
  {
    NONE = 0,
    English = 1,
    LanguageZulu = 2,
  }

  /// <summary>The key-value data type of an OCR result; the stand-in's OCR finds none, so it answers Unknown
  /// (010's DataExtractor converts it by name).</summary>
  public enum DataType
  {
    Unknown = -1,
  }

  /// <summary>Values follow 008's GdPictureOutputIntent where the meaning matches (unknown, bilevel, gray, RGB, palettized).</summary>
  public enum GdPictureOutputIntent
  {
    IntentUnknown = -1,
    Unknown = -1,
    IntentBilevel = 0,
    IntentGray = 1,
    IntentRGB = 2,
    IntentPalletized = 3,
    IntentCMYK = 5,
    IntentCustom = 6,
  }

  public enum GdPicturePixelFormat
  {
  }

  public enum ImageColorSpace
  {
  }

  public enum GdPictureRotateFlipType
  {
  }

  public enum GdPictureFontStyle
  {
    FontStyleRegular = 0,
  }

  public enum TwainPageSide
  {
    Front = 1,
    Back = 2,
  }

  [Flags]
  public enum HolePunchMargins
  {
    Left = 1,
    Top = 2,
    Right = 4,
    Bottom = 8,
  }

  [Flags]
  public enum Barcode1DReaderType
  {
    Barcode1DReaderNone = 0,
    Barcode1DReaderCode39 = 1,
    Barcode1DReaderCode128 = 2,
  }

  /// <summary>The reader scan modes carry the names of 010's BarcodeScanMode, which BarcodeDetection parses by name.</summary>
  public enum Barcode1DReaderScanMode { BestSpeed = 0, BestQuality = 1 }
  public enum BarcodeAztecReaderScanMode { BestSpeed = 0, BestQuality = 1 }
  public enum BarcodeQRReaderScanMode { BestSpeed = 0, BestQuality = 1 }
  public enum BarcodePDF417ReaderScanMode { BestSpeed = 0, BestQuality = 1 }
  public enum BarcodeDataMatrixReaderScanMode { BestSpeed = 0, BestQuality = 1 }

  public enum Barcode1DWriterType
  {
  }

  /// <summary>The value is the symbol's side in modules (0 lets the encoder choose).</summary>
  public enum BarcodeAztecCodeVersion
  {
    BarcodeAztecCodeVersion27x27 = 27,
  }

  public enum BarcodeQREncodingMode
  {
  }

  public enum BarcodeQRErrorCorrectionLevel
  {
  }

  public enum BarcodeMicroQRErrorCorrectionLevel
  {
  }
}
