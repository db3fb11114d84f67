/*
 * Gives the output colour mode, and IThumbnailCreator defaults to Color, which is 2.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum ColorMode
{
    BlackWhite,
    Grayscale,
    Color
}
