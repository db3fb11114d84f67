/*
 * Queries an image file by path for its bit depth, width, height, color space, document format and
 * page count.
 */
using GdPicture14;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IDocumentIdentifier
{
    int GetBitDepth(string imageFile);
    int GetHeight(string imageFile);
    ImageColorSpace GetImageColorSpace(string imageFile);
    DocumentFormat GetImageFormat(string imageFile);
    int GetPageCount(string imageFile);
    int GetWidth(string imageFile);
    
}
