/*
 * Contract for processing one source file into a PictureItemInformation. The synchronous method
 * fills the item through a ref parameter, while the async one returns it. Implementations are
 * disposable.
 */
using Evdanor.ImageProcessing.Models;

namespace Evdanor.ImageProcessing.Interfaces;

public interface IFileProcessing : IDisposable
{
    Task<PictureItemInformation> ProcessFileAsync(string sourceFile, FileProcessingSettings fileProcessingSettings, PictureItemInformation pictureItemInformation);
    
    void ProcessFile(string sourceFile, FileProcessingSettings fileProcessingSettings, ref PictureItemInformation pictureItemInformation);
    
    bool IsSeparationBarcode(string barcodeValue);
}
