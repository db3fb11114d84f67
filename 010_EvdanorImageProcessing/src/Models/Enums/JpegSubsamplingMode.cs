/*
 * Default is 0, and the other members carry explicit powers of two instead of sequential values.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum JpegSubsamplingMode
{
    Default,
    Y4Cb1Cr1 = 4096,
    Y4Cb2Cr0 = 16384,
    Y4Cb2Cr2 = 32768,
    Y4Cb4Cr4 = 65536,
}
