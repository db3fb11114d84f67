/*
 * Contract that ImageDimensionHelper implements: aspect- or percent-based target sizes, and
 * fitting a source size into a maximum box.
 */
using Evdanor.ImageProcessing.Models.Enums;

namespace Evdanor.ImageProcessing.Interfaces
{
    public interface IImageDimensionHelper
    {
        void CalcDimension(KeepAspectType keepAspectType, UnitType unitType, int origWidth, int origHeight,
            int desiredWidth, int desiredHeight, out int newWidth, out int newHeight);

        void CalcFitDimension(int srcWidth, int srcHeight, int maxWidth, int maxHeight, out int newWidth,
            out int newHeight);
    }
}
