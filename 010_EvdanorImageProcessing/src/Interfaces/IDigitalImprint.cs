using GdPicture14;
using Evdanor.ImageProcessing.Models;
using Evdanor.Models.Models;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// The second overload also takes ImprinterSettings; the first takes only the text.
/// </summary>
public interface IDigitalImprint
{
    /// <summary>
    /// (angefangene/geplante) Methode um Imprinter-Text auf die Seite zu drucken
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="imprinterText"></param>
    /// <returns></returns>
    bool DigitalImprintExec(GdPictureImaging gdPictureImaging, int imageId, string imprinterText);

    /// <summary>
    /// (angefangene/geplante) Methode um Imprinter-Text auf die Seite zu drucken
    /// </summary>
    /// <param name="gdPictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="imprinterText"></param>
    /// <param name="imprinterSettings"></param>
    /// <returns></returns>
    bool DigitalImprintExec(GdPictureImaging gdPictureImaging, int imageId, string imprinterText,
        ImprinterSettings imprinterSettings);

    event EventHandler<GdPictureError> GdPictureError;
}
