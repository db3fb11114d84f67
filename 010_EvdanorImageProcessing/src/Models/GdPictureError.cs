/*
 * Event data describing a failed GdPicture operation: the operation name, its status text and,
 * when known, the image id, source and page.
 */
namespace Evdanor.ImageProcessing.Models
{
  public class GdPictureError : System.EventArgs
  {
    public bool IsReported { get; set; }
    public int ImageId { get; set; }
    public string? ImageSource { get; set; }
    public int PageNumber { get; set; }
    /// <summary>
    /// Pads the page number to three characters inside brackets, so page 7 gives "[  7] ".
    /// </summary>
    public string PageNumberText => $"[{PageNumber,3}] ";
    public string? Operation { get; set; }
    public string? Status { get; set; }

    public GdPictureError()
    {
      
    }

    /// <summary>
    /// A call with only operation and status binds here rather than to the optional-argument
    /// overload, so ImageId and PageNumber stay 0, not -1.
    /// </summary>
    public GdPictureError(string operation, string status)
    {
      this.Operation = operation;
      this.Status = status;
    }

    public GdPictureError(string operation, string status, int imageId = -1, string? imageSource = null, int pageNumber = -1)
    {
      Operation = operation;
      Status = status;
      this.ImageId = imageId;
      this.ImageSource = imageSource;
      this.PageNumber = pageNumber;
    }
  }
}
