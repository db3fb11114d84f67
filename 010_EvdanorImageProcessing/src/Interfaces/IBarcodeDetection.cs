using GdPicture14;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.Models.Common.Workflow;
using Evdanor.ImageProcessing.Models;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// Results are grouped per BarcodeType. DetectAllBarcodes reads either a file or an already loaded
/// image. DetectBarcodes limits the search to the listed types. expectedCount defaults to 0 in
/// every overload.
/// </summary>
public interface IBarcodeDetection
{
    /// <summary>
    /// Handlers must be attached before a detection call to see errors from that call.
    /// </summary>
    event EventHandler<GdPictureError> GdPictureError;

    /// <summary>
    /// Suchen nach den unterschiedlichsten Barcodes
    /// </summary>
    /// <param name="inputFile">Bilddatei in dem nach Barcode gesucht werden soll</param>
    /// <param name="barcodeScanMode"></param>
    /// <param name="expectedCount"></param>
    /// <returns>Liste Barcodes mit ihren assoziierten Values </returns>
    List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectAllBarcodes(string inputFile,
        BarcodeScanMode barcodeScanMode,
        int expectedCount = 0);

    /// <summary>
    /// Suchen nach den unterschiedlichsten Barcodes
    /// </summary>
    /// <param name="gdPictureImaging">Bild mit geöffneter Datei</param>
    /// <param name="imageId">Image Id des Bildes</param>
    /// <param name="barcodeScanMode"></param>
    /// <param name="expectedCount"></param>
    /// <returns>Liste Barcodes mit ihren assoziierten Values </returns>
    List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectAllBarcodes(GdPictureImaging gdPictureImaging, int imageId,
        BarcodeScanMode barcodeScanMode, int expectedCount = 0);

    /// <summary>
    /// Suchen nach den unterschiedlichsten Barcodes
    /// </summary>
    /// <param name="searchForBarcodeTypes"></param>
    /// <param name="gdPictureImaging">Bild mit geöffneter Datei</param>
    /// <param name="imageId">Image Id des Bildes</param>
    /// <param name="barcodeScanMode"></param>
    /// <param name="expectedCount"></param>
    /// <returns>Liste Barcodes mit ihren assoziierten Values </returns>
    List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> DetectBarcodes(
        List<BarcodeType> searchForBarcodeTypes, GdPictureImaging gdPictureImaging, int imageId,
        BarcodeScanMode barcodeScanMode, int expectedCount = 0);
}
