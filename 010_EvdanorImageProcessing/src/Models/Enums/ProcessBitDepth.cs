/*
 * Lists six bit depths from 1 to 64, but the member values run 0 to 5 rather than the bit counts.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum ProcessBitDepth
{
    BitDepth1,
    BitDepth4,
    BitDepth8,
    BitDepth24,
    BitDepth48,
    BitDepth64
}
