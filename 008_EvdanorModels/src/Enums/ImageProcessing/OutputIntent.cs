/*
 * Same values as GdPictureOutputIntent without its aliases, so a cast keeps each value.
 */
namespace Evdanor.Models.Enums.ImageProcessing
{
    public enum OutputIntent
    {
        IntentUnknown = -1,
        IntentBlackWhite = 0,
        IntentGrayscale = 1,
        IntentColor = 2,
        IntentPalletized = 3,
        IntentWhite = 4,
        Rejected = 100
    }
}
