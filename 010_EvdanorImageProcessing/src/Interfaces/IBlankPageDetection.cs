using GdPicture14;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Both overloads return a bool and give the decision through isBlank. computedBlankPageConfidence
/// is ref, so the caller must initialise it. Margins and punch holes are accounted for unless
/// turned off.
/// </summary>
public interface IBlankPageDetection
{
    /// <summary>
    /// Handlers must be attached before a detection call to see its errors.
    /// </summary>
    event EventHandler<Models.GdPictureError> GdPictureError;

    /// <summary>
    /// (angefangene/geplante) Methode um auf ein leere Seite zu prüfen
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="blankPageConfidence"></param>
    /// <param name="isBlank"></param>
    /// <param name="computedBlankPageConfidence"></param>
    /// <param name="accountForMargins"></param>
    /// <param name="accountForPunchHoles"></param>
    /// <returns></returns>
    bool ProcessBlankPageDetection(GdPictureImaging gdPictureImaging, int imageId, float blankPageConfidence,
        out bool isBlank, ref float computedBlankPageConfidence, bool accountForMargins = true,
        bool accountForPunchHoles = true);

    /// <summary>
    /// Methode um auf ein leere Seite zu prüfen
    /// </summary>
    /// <param name="file"></param>
    /// <param name="blankPageConfidence"></param>
    /// <param name="isBlank"></param>
    /// <param name="computedBlankPageConfidence"></param>
    /// <param name="accountForMargins"></param>
    /// <param name="accountForPunchHoles"></param>
    /// <returns></returns>
    bool ProcessBlankPageDetection(string file, float blankPageConfidence,
        out bool isBlank, ref float computedBlankPageConfidence, bool accountForMargins = true,
        bool accountForPunchHoles = true);
}
