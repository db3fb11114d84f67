/*
 * Lists two processing file types, Jpg as 0 and Tif as 1, kept apart from ThumbnailType.
 */
namespace Evdanor.ImageProcessing.Models;

public enum ProcessDataType
{
    Jpg,
    Tif,
}
