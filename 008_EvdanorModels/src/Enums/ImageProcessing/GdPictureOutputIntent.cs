/*
 * Image output intent with -1 for unknown and 100 for rejected; Black, Gray and Colored alias
 * values 0 to 2.
 */
namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum GdPictureOutputIntent
    {
        IntentUnknown = -1,
        IntentBlackWhite = 0,
        IntentGrayscale = 1,
        IntentColor = 2,
        IntentPalletized = 3,
        IntentWhite = 4,
        Rejected = 100,
        Black = IntentBlackWhite,
        Gray = IntentGrayscale,
        Colored = IntentColor,
    }
}
