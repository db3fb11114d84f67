/*
 * Picks the file format for thumbnails written through IThumbnailCreator, where Jpeg is 0.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum ThumbnailType
{
    Jpeg,
    Tiff
}
