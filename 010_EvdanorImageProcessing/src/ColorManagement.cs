/*
 * Converts a GdPicture image in place to a target color model and bit depth. ProcessColorDetection
 * reports the image's detected output intent. The first ProcessColorConversion overload takes that
 * intent together with workflow ColorMode and BitDepths values. The second overload instead picks
 * a conversion from the Models.Enums ColorMode, ProcessBitDepth and BitonalProcessingMethod
 * values, and delegates black-and-white and color to private helpers. Every conversion status is
 * passed to HandleGdPictureStatus with the step name and image id. Both public conversion
 * overloads catch any exception and log it, so an unsupported combination never reaches the
 * caller.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing;

public class ColorManagement : GdPictureInit, IColorManagement
{
    /// <summary>
    /// Threshold for conversion to 1 bit with Bradley (Usually between 20 and 80)
    /// </summary>
    private const int CONVERT_TO1_BPP_BRADLEY_THRESHOLD = 38;

    /// <summary>
    /// Factor tuned for the Sauvola method (Usually between 0.2 and 0.5)
    /// </summary>
    private const float CONVERT_TO1_BPP_SAUVOLA_FACTOR = 0.35f;

    /// <summary>
    /// Minimal light tolerance (Between 1 and 255).
    /// </summary>
    private const byte CONVERT_TO1_BPP_WAN_THRESHOLD = 51;

    private readonly ILogger _log;

    public ColorManagement(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    /// <summary>
    /// Runs color detection on imageId and hands back its output intent through outputIntent, in
    /// the form the first ProcessColorConversion overload takes; autoConvert is passed straight
    /// through. The status is read with GetStat right after the call, so no other GdPicture call
    /// may come between them.
    /// </summary>
    public void ProcessColorDetection(GdPictureImaging gdPictureImaging, int imageId, bool autoConvert, out GdPictureOutputIntent outputIntent)
    {
        outputIntent = gdPictureImaging.ColorDetection(imageId, autoConvert, false, true); // photometric interpretation tags are compulsory
        var _gdPictureStatus = gdPictureImaging.GetStat();
        HandleGdPictureStatus("ColorDetection", _gdPictureStatus, imageId);
    }

    /// <summary>
    /// Chooses a conversion from the detected intent first, then from colormode and bitdepths; only
    /// the palletized and gray intents convert anything. For a gray intent the bit depth alone
    /// decides: Bit_8 calls ConvertTo8BppQ whatever colormode is. For a palletized intent only
    /// Grayscale converts, Unknown and BlackWhite leave the image as is, and other modes throw.
    /// Bilevel, CMYK, Custom and unlisted intents leave the image unchanged.
    /// </summary>
    public void ProcessColorConversion(GdPictureImaging gdPictureImaging, int imageId, Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode colormode, Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths bitdepths, GdPictureOutputIntent outputIntent)
    {
        try
        { 
            switch (outputIntent)
            {
                // The unknown and RGB intents are only logged as errors; the image is not changed.
                case GdPictureOutputIntent.IntentUnknown: // Case of 1-bit bitmaps
                    _log.Error("GdPictureOutputIntent.IntentUnknown detected");
                    break;

                case GdPictureOutputIntent.IntentBilevel: // Bitmaps NUR in Schwarz / Weiß
                    break;


                case GdPictureOutputIntent.IntentPalletized: // Default colorspace for screen devices
                    switch (colormode)
                    {
                        case Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode.Unknown:
                            break;

                        case Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode.BlackWhite:
                            break;

                        case Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode.Grayscale:
                            // Bit_4, Bit_8 and Bit_24 map to ConvertTo4BppQ, ConvertTo8BppQ and
                            // ConvertTo24BppRGB. Any other bit depth throws, and the outer catch
                            // logs it.
                            switch (bitdepths)
                            {
                                case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_4:
                                    var _gdPictureStatus1 = gdPictureImaging.ConvertTo4BppQ(imageId);
                                    HandleGdPictureStatus("ConvertTo4BppQ", _gdPictureStatus1, imageId);
                                    break;

                                case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_8:
                                    var _gdPictureStatus2 = gdPictureImaging.ConvertTo8BppQ(imageId);
                                    HandleGdPictureStatus("ConvertTo8BppQ", _gdPictureStatus2, imageId);
                                    break;

                                case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_24:
                                    var _gdPictureStatus3 = gdPictureImaging.ConvertTo24BppRGB(imageId);
                                    HandleGdPictureStatus("ConvertTo24BppRGB", _gdPictureStatus3, imageId);
                                    break;

                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                            break;

                        case Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode.ColorFull:
                        case Evdanor.Models.Models.Workflow.WorkflowTypes.ColorMode.ColorNoColor:
                        default:
                            // ColorFull, ColorNoColor and any unlisted mode throw
                            // ArgumentOutOfRangeException for a palletized image; the catch below
                            // logs it and the image stays unconverted.
                            throw new ArgumentOutOfRangeException("colormode", colormode, null);
                    }
                    break;

                case GdPictureOutputIntent.IntentGray: // Default colorspace for gray scale devices (preferably a 8 BPP image)
                    // Same bit-depth mapping as the palletized grayscale branch, but colormode is
                    // not consulted here.
                    switch (bitdepths)
                    {
                        case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_4:
                            var _gdPictureStatus1 = gdPictureImaging.ConvertTo4BppQ(imageId);
                            HandleGdPictureStatus("ConvertTo4BppQ", _gdPictureStatus1, imageId);
                            break;

                        case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_8:
                            var _gdPictureStatus2 = gdPictureImaging.ConvertTo8BppQ(imageId);
                            HandleGdPictureStatus("ConvertTo8BppQ", _gdPictureStatus2, imageId);
                            break;

                        case Evdanor.Models.Models.Workflow.WorkflowTypes.BitDepths.Bit_24:
                            var _gdPictureStatus3 = gdPictureImaging.ConvertTo24BppRGB(imageId);
                            HandleGdPictureStatus("ConvertTo24BppRGB", _gdPictureStatus3, imageId);
                            break;

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                    
                case GdPictureOutputIntent.IntentRGB: // Default colorspace for display devices (preferably a 24 BPP image)
                    _log.Error("GdPictureOutputIntent.IntentPalletized detected");
                    break;

                case GdPictureOutputIntent.IntentCMYK: // Default colorspace for printing devices (preferably a 32 BPP image)
                    break;

                case GdPictureOutputIntent.IntentCustom: // No standart colorspace (you have to use a profile directly describing what the input image has)
                    break;

                default:
                    break;
            }
        }
        catch (Exception ex)
        {
            // Exceptions from the switches or from GdPicture calls end here. They are logged and
            // not rethrown, and the method returns normally.
            _log.Exception(ex);
        }
    }

    /// <summary>
    /// Picks one conversion per call and returns. BlackWhite goes through the bitonal method,
    /// Grayscale always becomes 8-bit grayscale, and Color or any other mode goes through
    /// bitDepthColor. bitonalProcessingMethod matters only for BlackWhite, and bitDepthColor only
    /// for the color path.
    /// </summary>
    public void ProcessColorConversion(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode, ProcessBitDepth bitDepthColor, BitonalProcessingMethod bitonalProcessingMethod)
    {
        try
        {
            switch (colorMode)
            {
                case ColorMode.BlackWhite:
                    ProcessColorConversionOfTypeBlackWhite(gdPictureImaging, imageId, bitonalProcessingMethod);
                    return;

                case ColorMode.Grayscale:
                    var _gdPictureStatus1 = gdPictureImaging.ConvertTo8BppGrayScaleAdv(imageId);
                    HandleGdPictureStatus("ConvertTo8BppGrayScaleAdv", _gdPictureStatus1, imageId);
                    return;

                case ColorMode.Color:
                default:
                    ProcessColorConversionOfTypeColor(gdPictureImaging, imageId, bitDepthColor);
                    return;
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged and swallowed, so the image may be left unconverted without
            // the caller seeing an error.
            _log.Exception(ex);
        }
    }

    /// <summary>
    /// Converts to 1 bit per pixel with the chosen method. Bradley, Sauvola and WAN take the tuning
    /// constants declared at the top of the class; the other methods take no tuning value.
    /// </summary>
    private void ProcessColorConversionOfTypeBlackWhite(GdPictureImaging gdPictureImaging, int imageId, BitonalProcessingMethod bitonalProcessingMethod)
    {
        switch (bitonalProcessingMethod)
        {
            case BitonalProcessingMethod.AT: { // (Adaptive Thresholding)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppAT(imageId);
                    HandleGdPictureStatus("ConvertTo1BppAT", _gdPictureStatus, imageId);
                    return;
                }

            case BitonalProcessingMethod.Bradley: { // (should be chosen for non-uniform illumination)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppBradley(imageId, CONVERT_TO1_BPP_BRADLEY_THRESHOLD);
                    HandleGdPictureStatus("ConvertTo1BppBradley", _gdPictureStatus, imageId);
                    return;
                }

            case BitonalProcessingMethod.Fast: { // (is to use the built-in algorithm - fast but not tunable)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppFast(imageId);
                    HandleGdPictureStatus("ConvertTo1BppFast", _gdPictureStatus, imageId);
                    return;
                }

            case BitonalProcessingMethod.OptimalOcr: { // chooses the best method to obtain the maximum OCR results according to the image content.
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppOptimalOCR(imageId);
                    HandleGdPictureStatus("ConvertTo1BppOptimalOCR", _gdPictureStatus, imageId);
                    return;
                }

            case BitonalProcessingMethod.Sauvola: { // (should be chosen for high resoluiton images with noise.)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppSauvola(imageId, CONVERT_TO1_BPP_SAUVOLA_FACTOR);
                    HandleGdPictureStatus("ConvertTo1BppSauvola", _gdPictureStatus, imageId);
                    return;
                }


            case BitonalProcessingMethod.WAN: { // (can automatically exclude noisy background)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1BppWAN(imageId, CONVERT_TO1_BPP_WAN_THRESHOLD);
                    HandleGdPictureStatus("ConvertTo1BppWAN", _gdPictureStatus, imageId);
                    return;
                }

            // Normal and any value not listed above land here, so an unknown method still yields a
            // 1-bit image through plain ConvertTo1Bpp.
            case BitonalProcessingMethod.Normal:
            default: {  // (is to use the built-in algorithm - fast but not tunable)
                    var _gdPictureStatus = gdPictureImaging.ConvertTo1Bpp(imageId);
                    HandleGdPictureStatus("ConvertTo1Bpp", _gdPictureStatus, imageId);
                    return;
                }
        }
    }

    /// <summary>
    /// Maps the requested depth to one conversion; BitDepth24 and any unlisted value give 24-bit
    /// RGB. The default label shares the 24-bit block, yet BitDepth48 and BitDepth64 still reach
    /// their own cases below. C# matches explicit case labels before default, wherever default
    /// stands.
    /// </summary>
    private void ProcessColorConversionOfTypeColor(GdPictureImaging gdPictureImaging, int imageId, ProcessBitDepth bitDepthColor)
    {
        switch (bitDepthColor)
        {
            case ProcessBitDepth.BitDepth4: {
                    var _gdPictureStatus1 = gdPictureImaging.ConvertTo4BppQ(imageId);
                    HandleGdPictureStatus("ConvertTo4BppQ", _gdPictureStatus1, imageId);
                    return;
                }

            case ProcessBitDepth.BitDepth8: {
                    var _gdPictureStatus2 = gdPictureImaging.ConvertTo8Bpp216(imageId);
                    HandleGdPictureStatus("ConvertTo8Bpp216", _gdPictureStatus2, imageId);
                    return;
                }

            case ProcessBitDepth.BitDepth24:
            default: {
                    var _gdPictureStatus3 = gdPictureImaging.ConvertTo24BppRGB(imageId);
                    HandleGdPictureStatus("ConvertTo24BppRGB", _gdPictureStatus3, imageId);
                    return;
                }

            case ProcessBitDepth.BitDepth48: {
                    var _gdPictureStatus4 = gdPictureImaging.ConvertTo48BppRGB(imageId);
                    HandleGdPictureStatus("ConvertTo48BppRGB", _gdPictureStatus4, imageId);
                    return;
                }

            case ProcessBitDepth.BitDepth64: {
                    var _gdPictureStatus5 = gdPictureImaging.ConvertTo64BppPARGB(imageId);
                    HandleGdPictureStatus("ConvertTo64BppPARGB", _gdPictureStatus5, imageId);
                    return;
                }
        }
    }
}
