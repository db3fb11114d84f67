using Evdanor.ImageProcessing.Models;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.ImageProcessing.Interfaces
{
    /// <summary>
    /// Stellt Methoden bereit, um Daten aus Bildern zu analysieren.
    /// </summary>
    public interface IDataExtractor
    {
        /// <summary>
        /// Analysiert ein Bild und extrahiert relevante Daten.
        /// </summary>
        /// <param name="file">Pfad zum zu analysierenden Bild.</param>
        /// <param name="ocrSettings">Einstellungen für OCR</param>
        /// <returns>Das Ergebnis der Analyse, enthält extrahierte Daten des Bildes.</returns>
        DataExtractionResult AnalyzeImage(string file, OcrSettings ocrSettings);

        /// <summary>
        /// Handlers must be attached before AnalyzeImage to see errors from that call.
        /// </summary>
        event EventHandler<GdPictureError> GdPictureError;
    }
}
