/*
 * OCR processing modes 0 to 5; FavorSpeed = 0 is the default.
 */
namespace Evdanor.Models.Enums
{
    public enum OcrMode
    {
        FavorSpeed = 0,
        FavorAccuracy = 1,
        BackgroundFilesToPdf = 2,
        OCR = 3,
        Fast = 4,
        Lstm = 5,
    }
}
