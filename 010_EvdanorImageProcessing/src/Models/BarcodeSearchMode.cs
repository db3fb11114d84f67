/*
 * Names a choice between speed and quality for barcode searching, where BestSpeed is 0.
 */
namespace Evdanor.ImageProcessing.Models;

public enum BarcodeSearchMode
{
    BestSpeed,
    BestQuality
}
