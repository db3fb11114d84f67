/*
 * Lists TIFF compression choices. Members up to ADOBEDEFLATE take sequential values 0 to 8, and
 * the rest have explicit numbers. The two AUTO members, at 65536 and 65537, sit above all the
 * others.
 */
namespace Evdanor.ImageProcessing.Models.Enums;

public enum TiffCompression
{
    TiffCompressionUnknown,
    TiffCompressionNONE,
    TiffCompressionRLE,
    TiffCompressionCCITT3,
    TiffCompressionCCITT4,
    TiffCompressionLZW,
    TiffCompressionOJPEG,
    TiffCompressionJPEG,
    TiffCompressionADOBEDEFLATE,
    TiffCompressionNEXT = 32766,
    TiffCompressionCCITTRLEW = 32771,
    TiffCompressionPACKBITS = 32773,
    TiffCompressionTHUNDERSCAN = 32809,
    TiffCompressionDEFLATE = 32946,
    TiffCompressionAUTO = 65536,
    TiffCompressionAUTO2 = 65537
}
