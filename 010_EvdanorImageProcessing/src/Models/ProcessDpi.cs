/*
 * Picks a resolution, where Original is 0, and the member values are ordinal rather than the dpi
 * numbers.
 */
namespace Evdanor.ImageProcessing.Models;

public enum ProcessDpi
{
    Original,
    Dpi200,
    Dpi250,
    Dpi300,
    Dpi600
}
