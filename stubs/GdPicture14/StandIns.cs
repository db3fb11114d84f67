// Stand-in for the GdPicture14 imaging/PDF SDK, written for this project (the SDK is served by no
// registry). The OCR engine, the PDF reducer and the licence manager, with only the members 010
// calls: OCR and reducing are not carried out (GdPictureStatus.NotImplemented, empty results),
// and no licence key is ever accepted.
using System;

namespace GdPicture14
{
  public class GdPictureOCR : IDisposable
  {
    private GdPictureStatus _stat = GdPictureStatus.OK;

    public string ResourceFolder { get; set; }
    public string CharacterSet { get; set; }
    public OCRMode OCRMode { get; set; }
    public int Timeout { get; set; }

    public GdPictureStatus GetStat() => _stat;

    private T NotDone<T>(T value)
    {
      _stat = GdPictureStatus.NotImplemented;
      return value;
    }

    public GdPictureStatus AddLanguage(OCRLanguage language) => NotDone(GdPictureStatus.NotImplemented);
    public GdPictureStatus SetImage(int imageId) => NotDone(GdPictureStatus.NotImplemented);
    public string RunOCR() => NotDone(string.Empty);
    public string GetOCRResultText(string ocrResultId) => NotDone(string.Empty);
    public GdPictureStatus ReleaseOCRResult(string ocrResultId) => NotDone(GdPictureStatus.NotImplemented);
    public GdPictureStatus ReleaseOCRResults() => NotDone(GdPictureStatus.NotImplemented);
    public int GetOrientation() => NotDone(0);

    public int GetKeyValuePairCount(string ocrResultId) => NotDone(0);
    public GdPictureStatus GetKeyValuePairKeyRect(string ocrResultId, int pairIdx, ref int left, ref int top, ref int width, ref int height)
      => NotDone(GdPictureStatus.NotImplemented);
    public GdPictureStatus GetKeyValuePairValueRect(string ocrResultId, int pairIdx, ref int left, ref int top, ref int width, ref int height)
      => NotDone(GdPictureStatus.NotImplemented);
    public string GetKeyValuePairKeyString(string ocrResultId, int pairIdx) => NotDone(string.Empty);
    public string GetKeyValuePairValueString(string ocrResultId, int pairIdx) => NotDone(string.Empty);
    public DataType GetKeyValuePairDataType(string ocrResultId, int pairIdx) => NotDone(DataType.Unknown);
    public float GetKeyValuePairConfidence(string ocrResultId, int pairIdx) => NotDone(0f);
    public bool GetKeyValuePairIsStrong(string ocrResultId, int pairIdx) => NotDone(false);

    public void Dispose()
    {
    }
  }

  public class PDFReducerConfiguration
  {
    public string Author { get; set; }
    public string Producer { get; set; }
    public string ProducerName { get; set; }
    public string Title { get; set; }
    public PDFReducerPDFVersion OutputFormat { get; set; }
    public bool EnableMRC { get; set; }
    public int DownscaleResolutionMRC { get; set; }
    public bool PreserveSmoothing { get; set; }
    public bool EnableCharRepair { get; set; }
    public bool RecompressImages { get; set; }
    public PDFReducerImageQuality ImageQuality { get; set; }
    public bool EnableColorDetection { get; set; }
    public bool EnableJPEG2000 { get; set; }
    public bool EnableJBIG2 { get; set; }
    public float JBIG2PMSThreshold { get; set; }
    public bool DownscaleImages { get; set; }
    public int DownscaleResolution { get; set; }
    public bool RemoveAnnotations { get; set; }
    public bool RemoveBlankPages { get; set; }
    public bool RemoveBookmarks { get; set; }
    public bool RemoveEmbeddedFiles { get; set; }
    public bool RemoveFormFields { get; set; }
    public bool RemoveHyperlinks { get; set; }
    public bool RemoveJavaScript { get; set; }
    public bool RemoveMetadata { get; set; }
    public bool RemovePageThumbnails { get; set; }
    public bool RemovePagePieceInfo { get; set; }
    public bool PackFonts { get; set; }
    public bool PackDocument { get; set; }
  }

  public class GdPicturePDFReducer
  {
    private GdPictureStatus _stat = GdPictureStatus.OK;

    public PDFReducerConfiguration PDFReducerConfiguration { get; } = new PDFReducerConfiguration();

    public GdPictureStatus ProcessDocument(string inputFile, string outputFile) => _stat = GdPictureStatus.NotImplemented;

    public GdPictureStatus GetReducerStat() => _stat;
  }

  public static class GdPictureDocumentUtilities
  {
    public static GdPictureStatus DisposeImage(int imageId) => ImageStore.Release(imageId) ? GdPictureStatus.OK : GdPictureStatus.GenericError;
  }

  public class LicenseManager
  {
    /// <summary>No key is accepted: the project ships with placeholders only.</summary>
    public bool RegisterKEY(string key) => false;
  }
}
