/*
 * Contract that ColorModeHelper implements: two members act on an already loaded image id, and one
 * loads the image from a file path.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IColorModeHelper
{
    void SetColorMode(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode);
    void ConvertToColorMode(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode);
    bool ConvertToColorMode(string file, ColorMode colorMode);
}
