namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Four overloads cover one dpi for both axes or separate horizontal and vertical values. Each
/// works on either a loaded image or a file path, and all return a bool.
/// </summary>
public interface IResolution
{
    /// <summary>
    /// Healper Methode um von Bildern die Dpi zu ändern
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="dpi">Die neue Auflösung in dpi</param>
    /// <returns></returns>
    bool ChangeResolution(GdPicture14.GdPictureImaging gdPictureImaging, int imageId, int dpi);

    /// <summary>
    /// Healper Methode um von Bildern die Dpi zu ändern
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="dpiHorizontal">Die neue Auflösung in horizontalen dpi</param>
    /// <param name="dpiVertical">Die neue Auflösung in vertikalen dpi</param>
    /// <returns></returns>
    bool ChangeResolution(GdPicture14.GdPictureImaging gdPictureImaging, int imageId, int dpiHorizontal,
        int dpiVertical);

    /// <summary>
    /// Healper Methode um von Bildern die Dpi zu ändern
    /// </summary>
    /// <param name="file">Dateipfad des Bildes</param>
    /// <param name="dpi">Die neue Auflösung</param>
    /// <returns></returns>
    bool ChangeResolution(string file, int dpi);

    /// <summary>
    /// Healper Methode um von Bildern die Dpi zu ändern
    /// </summary>
    /// <param name="file">Dateipfad des Bildes</param>
    /// <param name="dpiHorizontal">Die neue Auflösung in horizontalen dpi</param>
    /// <param name="dpiVertical">Die neue Auflösung in vertikalen dpi</param>
    /// <returns></returns>
    bool ChangeResolution(string file, int dpiHorizontal, int dpiVertical);
}
