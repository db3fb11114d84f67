using Evdanor.ImageProcessing.Models;
using GdPicture14;
using GdPicture14.Imaging;

namespace Evdanor.ImageProcessing.Interfaces;

/// <summary>
/// The three RemoveBarcode overloads differ only in the source: a file path, a bare image id, or an
/// imaging instance with an id. All take an output file.
/// </summary>
public interface IBarcodeRemoval
{
    /// <summary>
    /// These settings belong to the instance, so they must be set before RemoveBarcode. They apply
    /// to every later call.
    /// </summary>
    GdPictureColor RectangleFillColor { get; set; }
    int RectangleMargin { get; set; }
    bool Antialias { get; set; }

    /// <summary>
    /// (angefangene/geplante) Methode um Barcodes aus Bildern zu entfernen
    /// </summary>
    /// <param name="inputFile"></param>
    /// <param name="barcodePosition"></param>
    /// <param name="outputFile"></param>
    void RemoveBarcode(string inputFile, BarcodePosition barcodePosition, string outputFile);

    /// <summary>
    /// (angefangene/geplante) Methode um Barcodes aus Bildern zu entfernen
    /// </summary>
    /// <param name="imageId"></param>
    /// <param name="barcodePosition"></param>
    /// <param name="outputFile"></param>
    void RemoveBarcode(int imageId, BarcodePosition barcodePosition, string outputFile);

    /// <summary>
    /// (angefangene/geplante) Methode um Barcodes aus Bildern zu entfernen
    /// </summary>
    /// <param name="gdpictureImaging"></param>
    /// <param name="imageId"></param>
    /// <param name="barcodePosition"></param>
    /// <param name="outputFile"></param>
    void RemoveBarcode(GdPictureImaging gdpictureImaging, int imageId, BarcodePosition barcodePosition,
        string outputFile);
}
