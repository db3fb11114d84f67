/*
 * Contract for deskewing and rotating images. Each operation has an overload for an image already
 * loaded by id and another that works on a file path, with an optional output file. Manual
 * rotation reports the applied rotation through an out parameter.
 */
using GdPicture14;
using Evdanor.ImageProcessing.Models;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IRotation
{
    event EventHandler<GdPictureError> GdPictureError;

    bool ProcessAutoDeskew(GdPictureImaging gdPictureImaging, int imageId);
    bool ProcessAutoDeskew(string sourceFile, string? outputFile = null);
    bool ProcessManualRotation(GdPictureImaging gdPictureImaging, int imageId, OcrSettings ocrSettings, out int pageRotation);
    bool ProcessManualRotation(string file, OcrSettings ocrSettings, out int pageRotation);
    bool RotateImage(string sourceFile, GdPictureRotateFlipType flipType, string? outputFile = null);
}
