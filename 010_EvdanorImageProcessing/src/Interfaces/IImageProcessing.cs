/*
 * Groups the image-processing components as settable properties, so each one can be assigned or
 * replaced on its own.
 */
namespace Evdanor.ImageProcessing.Interfaces;

public interface IImageProcessing
{
    IBarcodeDetection BarcodeDetection { get; set; }
    IBarcodeRemoval BarcodeRemoval { get; set; }
    IBlankPageDetection BlankPageDetection { get; set; }
    IColorManagement ColorManagement { get; set; }
    ICropBorders CropBorders { get; set; }
    IOcr Ocr { get; set; }
    IPunchHoleDetection PunchHoleDetection { get; set; }
    IRotation Rotation { get; set; }
}
