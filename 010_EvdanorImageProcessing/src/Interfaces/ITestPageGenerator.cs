/*
 * Contract for writing test images as JPEG, PDF or TIFF with a given size, pixel format and fill
 * color. Each format can optionally include a barcode.
 */
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.ImageProcessing.Models;

namespace Evdanor.ImageProcessing.Interfaces;

public interface ITestPageGenerator
{
    void GenerateJpeg(string fileName, int width, int height, GdPicturePixelFormat pixelFormat,
        GdPictureColor color, Barcode barcode = null);

    void GeneratePdf(string fileName, int width, int height, GdPicturePixelFormat pixelFormat,
        GdPictureColor color, Barcode barcode = null);

    void GenerateTiff(string fileName, int width, int height, GdPicturePixelFormat pixelFormat,
        GdPictureColor color, Barcode barcode = null);
}
