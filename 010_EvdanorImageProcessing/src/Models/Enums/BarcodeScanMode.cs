/*
 * Has the same two members as BarcodeSearchMode in the same order, so their numbers match.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum BarcodeScanMode
{
    BestSpeed,
    BestQuality,
}
