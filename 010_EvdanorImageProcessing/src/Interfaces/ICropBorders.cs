using GdPicture14;
using Evdanor.ImageProcessing.Models;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Confidence defaults to 90.
/// </summary>
public interface ICropBorders
{
    event EventHandler<GdPictureError> GdPictureError;

    /// <summary>
    /// Methode um die Ränder eines Bildes zu erkennen und abzuschneiden
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="confidence"></param>
    /// <returns></returns>
    bool CropBorder(GdPictureImaging gdPictureImaging, int imageId, float confidence = 90f);
}
