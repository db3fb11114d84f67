using GdPicture14;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Both methods need the page side as well as the image, and both return a bool.
/// </summary>
public interface IPunchHoleDetection
{
    /// <summary>
    /// Handlers must be attached before a call to see its errors.
    /// </summary>
    event EventHandler<Models.GdPictureError> GdPictureError;

    /// <summary>
    /// (angefangene/geplante) Methode um Lochungen auf Bildern zu finden
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="twainPageSide"></param>
    /// <returns></returns>
    bool RemovePunchHoles(GdPictureImaging gdPictureImaging, int imageId, TwainPageSide twainPageSide);

    /// <summary>
    /// (angefangene/geplante) Methode um Lochungen auf Bildern zu finden
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="twainPageSide"></param>
    /// <returns></returns>
    bool RemovePunchHolesOptimized(GdPictureImaging gdPictureImaging, int imageId, TwainPageSide twainPageSide);
}
