/*
 * Extracts key-value pairs from a document image with GdPicture OCR. AnalyzeImage loads the file
 * as an image, throws if loading fails, and passes the image id to ExtractKeyValuePairs. That
 * method configures OCR from OcrSettings, runs it, and copies each detected pair into a
 * DataExtractionResult: key and value text, rectangles, data type, confidence and strength flag.
 * The image is released after extraction returns.
 */
using GdPicture14;
using Evdanor.Helper.Converters;
using Evdanor.ImageProcessing.Helper;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.ImageProcessing
{
    public class DataExtractor : GdPictureInit, IDataExtractor
    {
        private readonly ILogger _log;

        public DataExtractor(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// A load failure is logged as a failed result and thrown with the GdPicture status in the
        /// message, so a returned result always comes from a successful load.
        /// </summary>
        public DataExtractionResult AnalyzeImage(string file, OcrSettings ocrSettings)
        {

            var extractorResult = new DataExtractionResult();
            using (var gdPictureImaging = new GdPictureImaging())
            {
                // Load the document from file on disk.
                int imageId = gdPictureImaging.CreateGdPictureImageFromFile(file);
                var loadStatus = gdPictureImaging.GetStat();
                if (loadStatus != GdPictureStatus.OK)
                {
                    _log.Result(false);
                    throw new Exception("Image could not be loaded: " + loadStatus);
                }
                // The empty result created above is replaced by the one ExtractKeyValuePairs
                // builds.
                extractorResult = ExtractKeyValuePairs(imageId, ocrSettings);
                gdPictureImaging.ReleaseGdPictureImage(imageId);
            }

            return extractorResult;
        }


        private DataExtractionResult AnalyzePdf(string file, OcrSettings ocrSettings)
        {
            var extractorResult = new DataExtractionResult();
            using(var gdPicturePdf = new GdPicturePDF())
            {
                gdPicturePdf.LoadFromFile(file);
                var pageCount = gdPicturePdf.GetPageCount();
                for (int i = 1; i <= pageCount; i++)
                {
                    gdPicturePdf.SelectPage(i);
                    var imageId = gdPicturePdf.RenderPageToGdPictureImage(300,true);
                    var pdfStatus = gdPicturePdf.GetStat();
                    if(gdPicturePdf.GetStat() == GdPictureStatus.OK)
                    {
                        using (var imageProcessing = new GdPictureImaging())
                        {
                            imageProcessing.ConvertTo24BppRGB(imageId);
                        }

                        extractorResult = ExtractKeyValuePairs(imageId, ocrSettings);
                    }
                }
                gdPicturePdf.CloseDocument();
            }

            return extractorResult;
        }

        /// <summary>
        /// Builds a new result per call. Resource folder, timeout and mode come from ocrSettings,
        /// with OCRStandard passed along to the mode conversion. Languages are added before
        /// SetImage and RunOCR. If OCR fails, the result comes back with no pairs added and Count
        /// left unset.
        /// </summary>
        private DataExtractionResult ExtractKeyValuePairs(int imageId, OcrSettings ocrSettings)
        {
            var extractorResult = new DataExtractionResult();
            using (var gdPictureOCR = new GdPictureOCR())
            {
                gdPictureOCR.ResourceFolder = Ocr.GetResourceFolder(ocrSettings.OcrTrainedData);
                gdPictureOCR.Timeout = ocrSettings.OcrTimeout;
                gdPictureOCR.OCRMode = GdPictureEnumHelper.ConvertOcrMode(ocrSettings.OcrMode, OCRMode.OCRStandard);

                // Each configured language is converted and added, so OCR runs with all of them;
                // an empty OcrLanguages list adds none.
                foreach (var ocrLanguage in ocrSettings.OcrLanguages)
                {
                    var pictureOcrLanguage = GdPictureEnumHelper.ConvertOcrLanguage(ocrLanguage, OCRLanguage.LanguageZulu);
                    gdPictureOCR.AddLanguage(pictureOcrLanguage);
                }

                gdPictureOCR.SetImage(imageId);

                // Run OCR and automatic zone recognition.
                var result = gdPictureOCR.RunOCR();

                // If OCR has been successfully completed.
                if (gdPictureOCR.GetStat() == GdPictureStatus.OK)
                {
                    // Count is set from the OCR result before the loop and bounds it; pairs are
                    // read by zero-based index.
                    extractorResult.Count = gdPictureOCR.GetKeyValuePairCount(result);
                    for (int i = 0; i < extractorResult.Count; i++)
                    {
                        var kvp = new DataKeyValuePair();

                        // The rectangle variables start at zero because ref arguments must be
                        // definitely assigned. A failed rect call's status is only logged, and the
                        // pair is still added with whatever values the call left.
                        int keyLeft = 0, keyTop = 0, keyWidth = 0, keyHeight = 0;

                        var keyStatus = gdPictureOCR.GetKeyValuePairKeyRect(result, i, ref keyLeft, ref keyTop, ref keyWidth, ref keyHeight);
                        kvp.KeyPosition = new RectPosition(keyLeft, keyTop, keyWidth, keyHeight);
                        _log.Result(keyStatus == GdPictureStatus.OK);

                        int valueLeft = 0, valueTop = 0, valueWidth = 0, valueHeight = 0;
                        var valueStatus = gdPictureOCR.GetKeyValuePairValueRect(result, i, ref valueLeft, ref valueTop, ref valueWidth, ref valueHeight);
                        kvp.ValuePosition = new RectPosition(valueLeft, valueTop, valueWidth, valueHeight);
                        _log.Result(valueStatus == GdPictureStatus.OK);

                        kvp.Key = gdPictureOCR.GetKeyValuePairKeyString(result, i);
                        kvp.Value = gdPictureOCR.GetKeyValuePairValueString(result, i);

                        var dataType = gdPictureOCR.GetKeyValuePairDataType(result, i);
                        // Maps the GdPicture data type onto the model's own DataType enum through
                        // EnumConverter.TryConvertEnum.
                        kvp.DataType = EnumConverter.TryConvertEnum<GdPicture14.DataType, Models.DataType>(dataType);
                        kvp.Confidence = gdPictureOCR.GetKeyValuePairConfidence(result, i);
                        kvp.IsStrong = gdPictureOCR.GetKeyValuePairIsStrong(result, i);

                        extractorResult.KeyValuePairs.Add(kvp);
                    }
                }

                // Releases OCR resources
                var releaseStatus = gdPictureOCR.ReleaseOCRResults();
                // The release runs whether or not OCR succeeded; its status is only logged, never
                // thrown.
                _log.Result(releaseStatus == GdPictureStatus.OK);
            }

            return extractorResult;
        }
    }
}
