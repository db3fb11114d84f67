/*
 * Pixel rectangle given by its top-left corner and its size.
 */
namespace Evdanor.ImageProcessing.Models;

public class RectanglePosition
{
    public int Top { get; set; }
    public int Left { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}
