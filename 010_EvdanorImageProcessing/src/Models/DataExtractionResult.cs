/*
 * Result of extracting key/value data from a document. Each pair carries its key and value text, a
 * confidence, a strong flag and optional key and value boxes given as left, top, width and height.
 */
namespace Evdanor.ImageProcessing.Models;

public class DataExtractionResult
{
  /// <summary>
  /// Set separately from KeyValuePairs, and nothing here keeps the two in step.
  /// </summary>
  public int Count { get; set; }
  public List<DataKeyValuePair>? KeyValuePairs { get; set; }

  public DataExtractionResult()
  {
    KeyValuePairs = new List<DataKeyValuePair>();
  }
}

public class DataKeyValuePair
{
  public string? PublicName { get; set; }
  public DataType DataType { get; set; }
  public string Key { get; set; } = null!;
  public string Value { get; set; } = null!;
  public float Confidence { get; set; }
  public bool IsStrong { get; set; }
  public RectPosition? KeyPosition { get; set; }
  public RectPosition? ValuePosition { get; set; }
}

public class RectPosition
{
  public int Left { get; set; }
  public int Top { get; set; }
  public int Width { get; set; }
  public int Height { get; set; }

  public RectPosition() { }

  public RectPosition(int left, int top, int width, int height)
  {
    Left = left;
    Top = top;
    Width = width;
    Height = height;
  }
}
