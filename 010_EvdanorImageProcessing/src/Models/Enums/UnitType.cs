/*
 * Says whether the width and height passed to IThumbnailCreator are pixels or percent, with Pixel
 * as the default.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum UnitType
{
    Pixel,
    Percent
}
