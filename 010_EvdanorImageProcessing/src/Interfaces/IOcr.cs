using Evdanor.Models.Enums;
using GdPicture14;
using System.Text;

namespace Evdanor.ImageProcessing.Interfaces
{
    /// <summary>
    /// Interface to Provide methods to make OCR (Optical Character Recognition) with GdPictureImaging
    /// </summary>
    public interface IOcr
    {
        /// <summary>
        /// Handlers must be attached before an OCR call to see its errors.
        /// </summary>
        event EventHandler<Models.GdPictureError> GdPictureError;

        /// <summary>
        /// The starter method to make OCR (Optical Character Recognition) with GdPictureImaging from a PDF File.
        /// </summary>
        /// <param name="inputFile">Path to the PDF File</param>
        /// <param name="tessdataSet">Choosing between TesseractStable and TesseractFast Trained Data Set</param>
        /// <param name="outputFile">PDF Outputfile</param>
        /// <param name="dictionary">Choosing an dictionary - default: 'deu'</param>
        /// <param name="dpi">To specify the output quality of the recognized text - default: 300</param>
        void OcrPdf(string inputFile, OcrTrainedData tessdataSet, string? outputFile = null, string dictionary = "deu",
            int dpi = 300);

        /// <summary>
        /// The starter method to make OCR (Optical Character Recognition) with GdPictureImaging from a PDF File with Pagerange.
        /// </summary>
        /// <param name="inputFile">Path to the PDF File</param>
        /// <param name="tessdataSet">Choosing between TesseractStable, TesseractMax, TesseractTop and TesseractFast Trained Data Set</param>
        /// <param name="outputFile">PDF Outputfile</param>
        /// <param name="pageRange">Pages to be read - default: '*'</param>
        /// <param name="dictionary">Choosing an dictionary - default: 'deu'</param>
        /// <param name="dpi">To specify the output quality of the recognized text - default: 300</param>
        /// <param name="ocrMode"></param>
        /// <param name="timeout"></param>
        void OcrPdfPages(string inputFile, OcrTrainedData tessdataSet, string? outputFile = null, string pageRange = "*",
            string dictionary = "deu", int dpi = 300, string charWhiteList = "", OcrMode ocrMode = OcrMode.Fast, int timeout = 0, int threadCount = 0);

        /// <summary>
        /// The starter method to make OCR (Optical Character Recognition) with GdPictureImaging image.
        /// </summary>
        /// <param name="inputFile">Path to File</param>
        /// <param name="pageNr">Pagenumber</param>
        string GetText(string inputFile, int pageNr = -1);

        /// <summary>
        /// Works on an already loaded image id and has no defaults, unlike ExtractOcrFromFile. It
        /// takes the Evdanor OcrMode, while the file variant takes GdPicture's OCRMode.
        /// GdPictureEnumHelper.ConvertOcrMode maps between them by member name.
        /// </summary>
        string ExtractOcr(int imageId,
           OcrTrainedData ocrTrainedData,
          string characterSet,
          List<OcrLanguage> ocrLanguages,
          OcrMode ocrMode,
          int ocrTimeout
          );

        /// <summary>
        /// Die Methode um ein Ein Bild in einen OCR-Text umzuwandeln
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="tessdataSet"></param>
        /// <param name="characterSet"></param>
        /// <param name="ocrLanguages"></param>
        /// <param name="ocrMode"></param>
        /// <param name="ocrTimeout"></param>
        /// <returns></returns>
        StringBuilder ExtractOcrFromFile(string filePath,
            OcrTrainedData tessdataSet,
            string characterSet = "",
            List<OcrLanguage>? ocrLanguages = null,
            OCRMode ocrMode = (OCRMode)1,
            int ocrTimeout = 0
        );
    }
}
