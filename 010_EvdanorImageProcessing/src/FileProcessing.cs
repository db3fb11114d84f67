/*
 * Runs one image file through a fixed pipeline of GdPicture operations and writes the result out
 * as TIFF or JPEG. ProcessFile loads the file into a GdPictureImaging image and then runs the
 * steps the FileProcessingSettings flags ask for, in this order: empty-page detection, barcode
 * search, punch-hole removal, blank-page detection, color detection and conversion, deskew, text
 * alignment, border cropping, OCR, resolution change, resizing and a text imprint. It then saves
 * the image. Results land in a PictureItemInformation, partly through ProcessFile's ref parameter
 * and partly through the _pictureItemInformation field used by the helpers, so both must be set
 * before the first step. Once the page counts as blank, the remaining steps up to saving are
 * skipped. Cancellation is polled between steps, and GdPicture errors from the components are
 * logged and re-raised through one event.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Threading;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Evdanor.Logging.Interfaces;
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Models.Settings.Evdanor;
using Evdanor.Logging.Models.Enums;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.ImageProcessing.Processing;
using Evdanor.ImageProcessing.Models.Enums;
using Evdanor.ImageProcessing.Helper;
using Evdanor.Helper.Converters;
using TiffCompression = GdPicture14.TiffCompression;

namespace Evdanor.ImageProcessing
{
    /// <summary>
    /// Keeps one instance of each processing component plus per-call state (source path, settings,
    /// item, stopwatch) in fields. One instance should therefore run only one ProcessFile at a
    /// time, since concurrent calls would overwrite each other's state.
    /// </summary>
    public class FileProcessing : IFileProcessing, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Required: the constructor throws when no logger is given, and every component created
        /// below gets this same logger.
        /// </summary>
        protected readonly ILogger _log;
        /// <summary>
        /// Each component below wraps one GdPicture operation. ProcessFile and the virtual Process
        /// methods reach them only through these interfaces.
        /// </summary>
        protected IBarcodeDetection _barcodeDetection;
        protected IColorManagement _colorManagement;
        protected IRotation _rotation;
        protected IOcr _ocr;
        protected IBlankPageDetection _blankPageDetection;
        protected ICropBorders _cropBorders;
        protected IPunchHoleDetection _punchHoleDetection;
        protected IResolution _resolution;
        protected IDigitalImprint _digitalImprint;
        protected IEmptyPageDetection _emptyPageDetection;

        /// <summary>
        /// A static delegate field, not an event, so it is shared by every instance.
        /// OnFileProcessingFinished raises it with typeof(FileProcessing) as sender because no
        /// single owning instance exists for a static member.
        /// </summary>
        public static EventHandler FileProcessingFinished;

        /// <summary>
        /// Source path of the current call, kept for the error report raised by SaveOutputFile.
        /// </summary>
        private string _sourceFile;

        /// <summary>
        /// Started by InitPerformanceMonitoring and stopped by FinishProcessing. It is null until
        /// the first start, so FinishProcessing needs the start to have run first.
        /// </summary>
        private Stopwatch _stopwatch;

        /// <summary>
        /// Set at the start of each ProcessFile so helpers such as ProcessBlankPageDetection and
        /// SaveOutputFile can read settings they are not passed as arguments.
        /// </summary>
        protected FileProcessingSettings _fileProcessingSettings;

        /// <summary>
        /// Target of results written by helpers that take no item argument: the separation flag,
        /// the blank value and verdict, and the rotation.
        /// </summary>
        protected PictureItemInformation _pictureItemInformation;

        /// <summary>
        /// License mode handed to the barcode and OCR components; it is the same for every
        /// instance.
        /// </summary>
        private static readonly LicenseMode _licenseMode = LicenseMode.Live;

        #endregion

        #region Ctor + dependency section

        public FileProcessing(ILogger logger)
        {
            // Fails fast, because every component and every log call below depends on the logger.
            _log = logger ?? throw new Exception("ILogger not initialized!");
            // The components must exist before ListenEvents subscribes to them.
            InitDependencies();
            ListenEvents();
        }

        /// <summary>
        /// Creates a default implementation only for components that are still null, so any
        /// component already assigned when this runs is kept.
        /// </summary>
        private void InitDependencies()
        {
            if (_barcodeDetection == null)
                _barcodeDetection = new BarcodeDetection(_log, _licenseMode);
            if (_colorManagement == null)
                _colorManagement = new ColorManagement(_log);
            if (_rotation == null)
                _rotation = new Rotation(_log);
            if (_ocr == null)
                _ocr = new Ocr(_log, _licenseMode);
            if (_blankPageDetection == null)
                _blankPageDetection = new BlankPageDetection(_log);
            if (_cropBorders == null)
                _cropBorders = new CropBorders(_log);
            if (_punchHoleDetection == null)
                _punchHoleDetection = new PunchHoleDetection(_log);
            if (_resolution == null)
                _resolution = new Resolution(_log);
            if (_digitalImprint == null)
                _digitalImprint = new DigitalImprint(_log);
            if (_emptyPageDetection == null)
                _emptyPageDetection = new EmptyPageDetection(_log);
        }

        /// <summary>
        /// Subscribes six of the components to OnGdPictureError for the whole life of the instance.
        /// Color management is instead subscribed per call inside its Process methods. The
        /// resolution, imprint and empty-page components are not subscribed here.
        /// </summary>
        private void ListenEvents()
        {
            _barcodeDetection.GdPictureError += OnGdPictureError;
            _rotation.GdPictureError += OnGdPictureError;
            _ocr.GdPictureError += OnGdPictureError;
            _blankPageDetection.GdPictureError += OnGdPictureError;
            _cropBorders.GdPictureError += OnGdPictureError;
            _punchHoleDetection.GdPictureError += OnGdPictureError;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases nothing. The GdPictureImaging object is disposed per call by the using block in
        /// ProcessFile.
        /// </summary>
        public void Dispose()
        { }

        #endregion
        
        #region Events

        protected void OnFileProcessingFinished(EventArgs e)
        {
            FileProcessingFinished?.Invoke(typeof(FileProcessing), e);
        }

        /// <summary>
        /// Instance event that re-raises every GdPicture error after it has been logged. The errors
        /// come from the subscribed components or from SaveOutputFile.
        /// </summary>
        public event EventHandler<GdPictureError> GdPictureError;

        protected void OnGdPictureError(object sender, GdPictureError e)
        {
            // Logs first, so the error is recorded even when no handler is attached to
            // GdPictureError.
            _log.Error($"GdPictureError on {e.Operation}: {e.Status} - Infos ImageId: {e.ImageId}; PageNr: {e.PageNumber}; ImgSrc: {e.ImageSource}");
            // Forwards the original sender, so listeners see which component reported the error
            // rather than this class.
            GdPictureError?.Invoke(sender, e);
        }

        #endregion

        #region Interface

        /// <summary>
        /// Polled between pipeline steps through CheckCancellation. A default token never signals,
        /// so cancellation works only when a caller sets this before processing.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        public async Task<PictureItemInformation> ProcessFileAsync(string sourceFile, FileProcessingSettings fileProcessingSettings, PictureItemInformation pictureItemInformation)
        {
            _log.FileProcessing($"ProcessFileAsync( sourceFile: '{sourceFile}' )");
            // The token passed to Task.Run only prevents the task from starting: if it is already
            // canceled, the await throws TaskCanceledException. Once the task is running,
            // cancellation is seen only at the polls inside ProcessFile, which return early
            // without throwing.
            await Task.Run(() => { ProcessFile(sourceFile, fileProcessingSettings, ref pictureItemInformation); }, CancellationToken);
            // Returns the captured variable that the lambda passed by ref, so any replacement of
            // the item inside ProcessFile reaches the caller.
            return pictureItemInformation;
        }

        public void ProcessFile(string sourceFile, FileProcessingSettings fileProcessingSettings, ref PictureItemInformation pictureItemInformation)
        {
            _log.FileProcessing($"ProcessFile( sourceFile: '{sourceFile}' )");

            // These fields must be set before any step runs, because the helper methods read
            // settings and write results through them rather than through parameters.
            _sourceFile = sourceFile;
            _fileProcessingSettings = fileProcessingSettings;
            _pictureItemInformation = pictureItemInformation;

            // Checked before the stopwatch starts and before the image is loaded, so a canceled
            // call opens no file and leaves _stopwatch untouched.
            if (CancellationToken.IsCancellationRequested)
            {
                _log.Warn("cancellation requested ... -> return");
                return;
            }

            // current step #
            int step = 0;
            // This second check goes through the virtual CheckCancellation, so extra stop
            // conditions in a derived class apply here too.
            if (CheckCancellation())
            {
                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                return;
            }

            // Times everything from image load to save; FinishProcessing logs the elapsed time.
            InitPerformanceMonitoring();

            // The using block disposes the imaging object on every exit path, including early
            // cancel returns and exceptions.
            using (GdPictureImaging gdPictureImaging = new GdPictureImaging())
            {
                // Zero means no image was created, which lets the finally block skip the release
                // when loading failed.
                int imageId = 0;

                try
                {
                    // Loads the file into GdPicture memory. The returned id names the image in
                    // every later call and is released in the finally block.
                    imageId = gdPictureImaging.CreateGdPictureImageFromFile(sourceFile, true);
                    _log.Verbose($"gdPicture imageId: {imageId}");
                    // step only feeds the cancel log messages. It is 1 after loading and 2 on
                    // entering barcode detection, so a cancel noticed right after barcodes logs
                    // step 2.
                    step++;

                    // First blank check, writing straight into the ref item. When it marks the
                    // page blank, every step down to saving is skipped and the image is saved as
                    // it was loaded.
                    if (fileProcessingSettings.DetectEmptyPages)
                    {
                        ProcessEmptyPageDetection(gdPictureImaging, imageId, fileProcessingSettings, ref pictureItemInformation);
                    }

                    // if blank page detection has blank page, don't process any further
                    if (!pictureItemInformation.IsBlank)
                    {
                        step++;
                        // any barcode detection

                        if (fileProcessingSettings.DetectBarcodes)
                        {
                            List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> barcodes;
                            ProcessBarcodeDetection(gdPictureImaging, imageId, fileProcessingSettings.SearchBarcodeTypes, out barcodes);
                            pictureItemInformation.Barcodes = barcodes;
                            // The barcode list is stored both as the raw Barcodes result and
                            // imported into DetectedBarcodes.
                            pictureItemInformation.DetectedBarcodes.Import(barcodes);
                        }

                        // if cancellation is requested, don't process any further
                        if (CheckCancellation())
                        {
                            _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                            return;
                        } 

                        step++;
                        // Runs before the second blank check, which therefore sees the image with
                        // punch holes already removed. Both variants receive the item's
                        // TwainPageSide as the caller set it.
                        if (fileProcessingSettings.RemovePunchHoles)
                        {
                            if (fileProcessingSettings.RemovePunchHolesOptimized)
                            {
                                _punchHoleDetection.RemovePunchHolesOptimized(gdPictureImaging, imageId, pictureItemInformation.TwainPageSide);
                            }
                            else
                            {
                                _punchHoleDetection.RemovePunchHoles(gdPictureImaging, imageId, pictureItemInformation.TwainPageSide);
                            }                           
                        }

                        // blank page detection
                        step++;
                        // Second blank check, run on the modified image and driven by the same
                        // DetectEmptyPages flag as the first. It writes IsBlank through the
                        // _pictureItemInformation field, and that result decides whether color
                        // detection and the later steps run.
                        if (fileProcessingSettings.DetectEmptyPages)
                        {
                            ProcessBlankPageDetection(gdPictureImaging, imageId, fileProcessingSettings.BlankPageConfidence);
                        }

                        // Logged from the field, which holds the value just written by
                        // ProcessBlankPageDetection.
                        _log.FileProcessing($"IsBlank: {_pictureItemInformation.IsBlank}", LogLevel.Info);

                        // color detection
                        if (!pictureItemInformation.IsBlank)
                        {
                            step++;
                            if (fileProcessingSettings.DetectColorMode)
                            {
                                GdPictureOutputIntent gdPictureOutputIntent;
                                ProcessColorDetection(gdPictureImaging, imageId, out gdPictureOutputIntent);
                                // The detected intent is stored on the item and handed to color
                                // conversion; with detection off it is Unknown.
                                pictureItemInformation.GdPictureOutputIntent = gdPictureOutputIntent;
                            }
                            else
                                pictureItemInformation.GdPictureOutputIntent = GdPictureOutputIntent.Unknown;

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            } 

                            // color conversion
                            step++;
                            if (fileProcessingSettings.ChangeColorMode != ChangeColorMode.DoNotChange)
                            {
                                // Maps the ChangeColorMode setting onto the component's ColorMode,
                                // with ColorMode.Color given as the fallback value.
                                ColorMode tmpColorMode = EnumConverter.TryConvertEnum<ChangeColorMode, ColorMode>(fileProcessingSettings.ChangeColorMode, ColorMode.Color);
                                ProcessColorConversion(gdPictureImaging, imageId, tmpColorMode, fileProcessingSettings.ProcessBitDepth, pictureItemInformation.GdPictureOutputIntent);
                            }

                            // rotation
                            step++;
                            // Deskew runs before text alignment, so alignment works on the
                            // straightened image.
                            if (fileProcessingSettings.Deskew)
                            {
                                ProcessRotation(gdPictureImaging, imageId);
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // text alignment
                            step++;
                            if (fileProcessingSettings.AlignText)
                            {
                                bool hasRotation;
                                int pageRotation;
                                ProcessTextAlignment(gdPictureImaging, imageId, fileProcessingSettings.OcrSettingsRotation, out hasRotation, out pageRotation);
                                // ProcessTextAlignment has already written these values to the
                                // field; assigning them here also puts them on the ref item.
                                pictureItemInformation.HasRotation = hasRotation;
                                pictureItemInformation.Rotation = pageRotation;
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // border cropping
                            step++;
                            if (fileProcessingSettings.CropBorders)
                            {
                                // Crops with a fixed argument of 90f; no setting changes it.
                                _cropBorders.CropBorder(gdPictureImaging, imageId, 90f);
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // ocr
                            step++;
                            if (fileProcessingSettings.DetectOcr)
                            {
                                // Runs after cropping and before the resolution and size changes,
                                // so OCR sees the aligned and cropped page. Its text replaces any
                                // OcrText stored during empty-page detection.
                                string ocrText = ProcessOcr(gdPictureImaging, imageId, fileProcessingSettings.OcrSetting);
                                pictureItemInformation.OcrText = ocrText;
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // change resolution
                            step++;
                            // Original keeps the loaded resolution and skips the call entirely.
                            if (fileProcessingSettings.Resolution != ProcessDpi.Original)
                            {
                                ProcessResolution(gdPictureImaging, imageId, fileProcessingSettings.Resolution);
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // resize
                            step++;
                            // Resizing needs both limits; a zero in either one turns the step off.
                            if (fileProcessingSettings.MaxHeight != 0 && fileProcessingSettings.MaxWidth != 0)
                            {
                                // Auto is not None, so ProcessDimension keeps the aspect ratio.
                                ProcessDimension(gdPictureImaging, imageId, fileProcessingSettings.MaxWidth, fileProcessingSettings.MaxHeight, KeepAspectType.Auto);
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }

                            // digital imprint
                            step++;
                            // A null or empty text turns the imprint off.
                            if (!string.IsNullOrEmpty(fileProcessingSettings.DigitalImprinterText))
                            {
                                ProcessDigitalImprint(gdPictureImaging, imageId, fileProcessingSettings.DigitalImprinterText);
                            }

                            // if cancellation is requested, don't process any further
                            if (CheckCancellation())
                            {
                                _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                                return;
                            }
                        }
                    }
                    else
                        _log.FileProcessing("Blank page detected", LogLevel.Info);

                    // Without a TargetFile the output goes to the source path, overwriting the
                    // source when its extension already matches the output type. Otherwise
                    // SaveOutputFile appends one, e.g. 'scan.tif' saved as JPEG becomes
                    // 'scan.tif.jpg'.
                    string destinationFile = string.IsNullOrEmpty(fileProcessingSettings.TargetFile) ? sourceFile : fileProcessingSettings.TargetFile;
                    // save output file
                    SaveOutputFile(gdPictureImaging, imageId, fileProcessingSettings.ProcessDataType, destinationFile);
                    step++;

                    // Stops timing after the save. A cancel noticed at the following check can no
                    // longer undo anything; it only skips the garbage collection.
                    FinishProcessing();

                    // if cancellation is requested, don't process any further
                    if (CheckCancellation())
                    {
                        _log.Warn($"file processing canceled - file: '{sourceFile}'; step: {step}");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    _log.Error($"*** FileProcessing exception on file: '{sourceFile}' ***");
                    _log.Exception(ex);
                    // Rethrows with the original stack after logging; the finally block still
                    // releases the image.
                    throw;
                }
                finally
                {
                    // don't forget to release GDPicture image
                    if (imageId != 0)
                    {
                        // Frees the image created above. A failed release is logged, not thrown,
                        // so it cannot replace an exception already in flight.
                        GdPictureStatus gdPictureStatusRelease = gdPictureImaging.ReleaseGdPictureImage(imageId);
                        if (gdPictureStatusRelease != GdPictureStatus.OK)
                        {
                            _log.Error($"status ReleaseGdPictureImage({imageId}): {gdPictureStatusRelease}");
                        }
                    }
                }
            }

            // Runs after every path that leaves the using block normally, but not after an
            // exception or an early cancel return.
            RunGarbageCollector();
        }

        #endregion

        #region Virtual processing functions

        protected virtual void InitPerformanceMonitoring()
        {
            // StartNew replaces any earlier stopwatch, so each call times only itself.
            _stopwatch = Stopwatch.StartNew();
        }

        protected virtual bool CheckCancellation()
        {
            // Virtual so a derived class can add its own stop conditions; the base version only
            // reads the token.
            return CancellationToken.IsCancellationRequested;
        }

        /// <summary>
        /// detect barcodes
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="barcodeTypes"></param>
        /// <param name="foundBarcodes"></param>
        protected virtual void ProcessBarcodeDetection(GdPictureImaging gdPictureImaging, int imageId, List<BarcodeType> barcodeTypes, out List<KeyValuePair<BarcodeType, List<BarcodeInfo>>> foundBarcodes)
        {
            _log.FileProcessing("ProcessBarcodeDetection()");
            // Starts as an empty list, so the caller still gets a usable list when detection
            // throws, since exceptions here are only logged.
            foundBarcodes = new List<KeyValuePair<BarcodeType, List<BarcodeInfo>>>();
            try
            {
                // The BestQuality scan mode is fixed and not taken from the settings.
                foundBarcodes = _barcodeDetection.DetectBarcodes(barcodeTypes, gdPictureImaging, imageId, barcodeScanMode: BarcodeScanMode.BestQuality);

                foreach (var item in foundBarcodes)
                {
                    var barcodes = item.Value;
                    foreach (var barcode in barcodes)
                    {
                        var barcodeValue = barcode.Value;
                        // Any single matching barcode marks the page as a separation page. This
                        // method only sets the flag to true, never back to false.
                        if (IsSeparationBarcode(barcodeValue))
                        {
                            _pictureItemInformation.IsSeparationPage = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so a barcode failure does not stop the rest of the
                // pipeline.
                _log.Exception(ex);
            }
        }

        // Check if the barcode contains keywords indicating a separation page
        public bool IsSeparationBarcode(string barcodeValue)
        {
            // Matching ignores case. A value holding "evdanor" counts only when it does not also
            // hold "#evdanor#"; any of the other keywords is enough by itself.
            if (barcodeValue.ToLower().Contains("trennseite") ||
                (barcodeValue.ToLower().Contains("evdanor") && 
                !barcodeValue.ToLower().Contains("#evdanor#")) ||
                barcodeValue.ToLower().Contains("wiking beleg online") ||
                barcodeValue.ToLower().Contains("pageone") ||
                barcodeValue.ToLower().Contains("#sb#"))
            {
                // For example, 'Evdanor-01' is lowered to 'evdanor-01' and returns true, while
                // '#EVDANOR#' alone returns false. 'x #SB# y' returns true through the last
                // keyword.
                return true;
            }
            return false;
        }

        /// <summary>
        /// detect color mode of picture
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="gdPictureOutputIntent"></param>
        protected virtual void ProcessColorDetection(GdPictureImaging gdPictureImaging, int imageId, out GdPictureOutputIntent gdPictureOutputIntent)
        {
            _log.FileProcessing("ProcessColorDetection()");

            // init out
            gdPictureOutputIntent = GdPictureOutputIntent.Unknown;

            // init event handler
            _colorManagement.GdPictureError += OnGdPictureError;
            // Color management is not subscribed in ListenEvents, so the error handler is attached
            // only around this call.
            _colorManagement.ProcessColorDetection(gdPictureImaging, imageId, false, out gdPictureOutputIntent);

            // unregister event handler
            _colorManagement.GdPictureError -= OnGdPictureError;
        }

        /// <summary>
        /// convert color image to gray, black and white or other settings
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="colorMode"></param>
        /// <param name="bitDepth"></param>
        /// <param name="gdPictureOutputIntent"></param>
        protected virtual void ProcessColorConversion(GdPictureImaging gdPictureImaging, int imageId, ColorMode colorMode, ProcessBitDepth bitDepth, GdPictureOutputIntent gdPictureOutputIntent)
        {
            _log.FileProcessing($"ProcessColorConversion( ColorMode: '{colorMode}' )");

            // init event handler
            _colorManagement.GdPictureError += OnGdPictureError;
            // Bitonal processing is fixed to the Normal method. As in ProcessColorDetection, the
            // error handler is attached only for this call.
            _colorManagement.ProcessColorConversion(gdPictureImaging, imageId, colorMode, bitDepth, bitonalProcessingMethod: BitonalProcessingMethod.Normal); // Normal

            // unregister event handler
            _colorManagement.GdPictureError -= OnGdPictureError;
        }

        /// <summary>
        /// detect and set blank page image
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="blankPageConfidence"></param>
        protected virtual void ProcessBlankPageDetection(GdPictureImaging gdPictureImaging, int imageId, float blankPageConfidence)
        {
            _log.FileProcessing($"ProcessBlankPageDetection( blankPageConfidence: '{blankPageConfidence}' )", LogLevel.Info);

            // init out vars
            float blankPageValue = 0f;
            // Filled by the detector; the OCR check below may turn it back to false.
            bool isBlank;
            // run blank page detection
            _blankPageDetection.ProcessBlankPageDetection(gdPictureImaging, imageId, blankPageConfidence, out isBlank, ref blankPageValue, true, true);

            // The raw detection value is stored even when OCR later overturns the blank verdict.
            _pictureItemInformation.BlankPageValue = blankPageValue;

            // on blank page detection read and check OCR string - we don't take a blank page if words with at least three characters are on the image
            if (isBlank)
            {
                // OCR settings for ocr blank page detection
                var ocrSettings = _fileProcessingSettings.OcrSettingsBlankPageDetection;
                // Uses the dedicated blank-page OCR settings, not the main OCR settings.
                int ocrTimeout = ocrSettings.OcrTimeout;
                string ocrText = _ocr.ExtractOcr(imageId, ocrSettings.OcrTrainedData, ocrSettings.CharacterSet, ocrSettings.OcrLanguages, ocrSettings.OcrMode, ocrTimeout);
                // For IsMatch only the leading \w{3,} matters, since the rest may repeat zero
                // times. 'abc' matches and 'ab 12 x' does not, so any run of three letters, digits
                // or underscores anywhere keeps the page from counting as blank.
                string wordRegexCheck = @"\w{3,}(?: +\w{3,}){0,}";
                if (Regex.IsMatch(ocrText, wordRegexCheck))
                {
                    _log.FileProcessing($"OCR text (one or more words or numbers with min. 3 chars) detected on blank page: '{ocrText}', computed confidence: '{blankPageValue}'", LogLevel.Verbose);
                    isBlank = false;
                }
            }

            // The verdict is written only through the field, from which ProcessFile logs it.
            _pictureItemInformation.IsBlank = isBlank;
        }

        /// <summary>
        /// Runs the same detector without the OCR override. It returns the verdict and the value
        /// through out parameters instead of writing them to the item.
        /// </summary>
        protected virtual void ProcessBlankDetection(GdPictureImaging gdPictureImaging, int imageId, float blankPageConfidence, out bool isBlank, out float blankPageValue)
        {
            // Out parameters must be assigned before returning; the detector's results replace
            // these defaults.
            isBlank = false;
            blankPageValue = 0f;

            // init out vars
            float blankPageValueLocal = 0f;
            // run blank page detection
            _blankPageDetection.ProcessBlankPageDetection(gdPictureImaging, imageId, blankPageConfidence, out isBlank, ref blankPageValueLocal, true, true);

            // The value goes through a local because the detector takes it by ref.
            blankPageValue = blankPageValueLocal;
        }

        /// <summary>
        /// Writes its results into the ref item passed by ProcessFile, not into the field. A blank
        /// verdict from the detector is then confirmed or overturned by the empty-page component,
        /// which weighs the blank value and the OCR text.
        /// </summary>
        protected virtual void ProcessEmptyPageDetection(GdPictureImaging gdPictureImaging, int imageId, FileProcessingSettings fileProcessingSettings, ref PictureItemInformation pictureItemInformation)
        {
            _log.FileProcessing("ProcessEmptyPageDetection()");

            bool isblank;
            float blankPageValue;
            ProcessBlankDetection(gdPictureImaging, imageId, fileProcessingSettings.BlankPageConfidence, out isblank, out blankPageValue);
            pictureItemInformation.IsBlank = isblank;
            pictureItemInformation.BlankPageValue = blankPageValue;
            if(isblank)
            {
                // OCR runs only for pages the detector calls blank and uses the blank-page OCR
                // settings. The text is stored on the item whatever the final verdict.
                var ocrText = ProcessOcr(gdPictureImaging, imageId, fileProcessingSettings.OcrSettingsBlankPageDetection);
                pictureItemInformation.OcrText = ocrText;
                pictureItemInformation.IsBlank = _emptyPageDetection.IsEmptyPage(isblank, blankPageValue, ocrText);
            }
        }

        /// <summary>
        /// deskew images page by page
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        protected virtual void ProcessRotation(GdPictureImaging gdPictureImaging, int imageId)
        {
            _log.FileProcessing("ProcessRotation()");
            // ProcessAutoDeskew reports success as a bool; on false the deskew is tried exactly
            // once more.
            if (!_rotation.ProcessAutoDeskew(gdPictureImaging, imageId))
            {
                _log.Error("ProcessRotation failed! - one retry ...");
                _rotation.ProcessAutoDeskew(gdPictureImaging, imageId);
            }
        }

        /// <summary>
        /// auto align text from 0°, 90°, 180° and 270°
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="ocrSettings"></param>
        /// <param name="hasRotation"></param>
        /// <param name="pageRotation"></param>
        protected virtual void ProcessTextAlignment(GdPictureImaging gdPictureImaging, int imageId, OcrSettings ocrSettings, out bool hasRotation, out int pageRotation)
        {
            _log.FileProcessing("ProcessTextAlignment()", LogLevel.Info);

            hasRotation = false;
            pageRotation = 0;

            int pageRotationTry;
            // The rotation from the first attempt is recorded on the field and replaced by the
            // retry's value when the first attempt fails.
            bool success = _rotation.ProcessManualRotation(gdPictureImaging, imageId, ocrSettings, out pageRotationTry);
            _pictureItemInformation.Rotation = pageRotationTry;

            if (!success)
            {
                _log.Error("ProcessManualRotation failed! - one retry ...");
                int pageRotationTry2;
                _rotation.ProcessManualRotation(gdPictureImaging, imageId, ocrSettings, out pageRotationTry2);
                _pictureItemInformation.Rotation = pageRotationTry2;
            }

            // Any nonzero angle counts as rotated, so 90 or 270 sets hasRotation; 0 leaves both
            // outputs at their defaults.
            if (_pictureItemInformation.Rotation != 0)
            {
                hasRotation = true;
                _pictureItemInformation.HasRotation = true;
            }
        }

        /// <summary>
        /// OCR picture
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="ocrSettings"></param>
        /// <returns></returns>
        protected virtual string ProcessOcr(GdPictureImaging gdPictureImaging, int imageId, OcrSettings ocrSettings)
        {
            _log.FileProcessing("ProcessOcr()");
            // gdPictureImaging is not passed on; the OCR component works from the image id alone.
            return _ocr.ExtractOcr(imageId, ocrSettings.OcrTrainedData, ocrSettings.CharacterSet, ocrSettings.OcrLanguages, ocrSettings.OcrMode, ocrSettings.OcrTimeout);
        }

        protected virtual void ProcessResolution(GdPictureImaging gdPictureImaging, int imageId, ProcessDpi dpi)
        {
            // Maps the enum to a pixel density. Any value not listed falls back to 300, and
            // Original only logs.
            switch (dpi)
            {
                case ProcessDpi.Dpi200: ProcessResolution(gdPictureImaging, imageId, 200); break;
                case ProcessDpi.Dpi250: ProcessResolution(gdPictureImaging, imageId, 250); break;
                case ProcessDpi.Dpi600: ProcessResolution(gdPictureImaging, imageId, 600); break;
                case ProcessDpi.Original: _log.FileProcessing("skipped ProcessResolution (keep original)", LogLevel.Info); break;
                default: ProcessResolution(gdPictureImaging, imageId, 300); break;
            }
        }

        /// <summary>
        /// change to 200, 250, 300 or 600 DPI resolution
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="dpi"></param>
        protected virtual void ProcessResolution(GdPictureImaging gdPictureImaging, int imageId, int dpi)
        {
            _log.FileProcessing($"ProcessResolution( dpi: '{dpi}' )", LogLevel.Info);
            // Any number other than 200, 250, 300 or 600 is treated as 300, e.g. 150 yields 300.
            switch (dpi)
            {
                case 200: _resolution.ChangeResolution(gdPictureImaging, imageId, 200); break;
                case 250: _resolution.ChangeResolution(gdPictureImaging, imageId, 250); break;
                case 300: _resolution.ChangeResolution(gdPictureImaging, imageId, 300); break;
                case 600: _resolution.ChangeResolution(gdPictureImaging, imageId, 600); break;
                default: _resolution.ChangeResolution(gdPictureImaging, imageId, 300); break;
            }
        }

        protected virtual void ProcessDimension(GdPictureImaging gdPictureImaging, int imageId, int maxWidth, int maxHeight, KeepAspectType keepAspect)
        {
            _log.FileProcessing($"ProcessDimension( maxWidth: '{maxWidth}', maxHeight: '{maxHeight}' )", LogLevel.Info);

            //Resize the page if its width and height are greater than the given max size.
            int width = gdPictureImaging.GetWidth(imageId);
            int height = gdPictureImaging.GetHeight(imageId);
            if (width > maxWidth || height > maxHeight)
            {
                //Make sure that we don't resize and enlarge the image if its width or height is already smaller than the max size.
                if (maxWidth > width) maxWidth = width;
                // For example, a 1000x4000 image with limits 2000x2000 ends up with limits
                // 1000x2000.
                if (maxHeight > height) maxHeight = height;

                if (keepAspect != KeepAspectType.None)
                {
                    // Scales by the side that exceeds its clamped limit by the larger ratio, so
                    // both sides end within their limits. Any keepAspect other than None, Auto
                    // included, takes this path.
                    if ((long)width * maxHeight > (long)height * maxWidth)
                        gdPictureImaging.ResizeWidthRatio(imageId, maxWidth, GdPictureInterpolationMode.HighQualityBicubic);
                    else
                        gdPictureImaging.ResizeHeightRatio(imageId, maxHeight, GdPictureInterpolationMode.HighQualityBicubic);
                }
                else
                {
                    // Without aspect keeping, both sides are set to the clamped limits, which can
                    // distort the image.
                    gdPictureImaging.Resize(imageId, maxWidth, maxHeight, GdPictureInterpolationMode.HighQualityBicubic);
                }
            }
        }

        /// <summary>
        /// imprint a text on left top of image
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="imprinterText"></param>
        protected virtual void ProcessDigitalImprint(GdPictureImaging gdPictureImaging, int imageId, string imprinterText)
        {
            _log.FileProcessing($"ProcessDigitalImprint( imprinterText: '{imprinterText}' )", LogLevel.Info);
            // The text is passed through as given; its placement is up to the imprint component.
            _digitalImprint.DigitalImprintExec(gdPictureImaging, imageId, imprinterText);
        }

        /// <summary>
        /// save processed image to an output file (or use source)
        /// </summary>
        /// <param name="gdPictureImaging"></param>
        /// <param name="imageId"></param>
        /// <param name="processDataType"></param>
        /// <param name="targetFile"></param>
        protected virtual void SaveOutputFile(GdPictureImaging gdPictureImaging, int imageId, ProcessDataType processDataType, string targetFile)
        {
            _log.FileProcessing($"SaveOutputFile( DataType: '{processDataType}', targetFile: '{targetFile}' )", LogLevel.Info);

            GdPictureStatus gdPictureStatus;
            // Any data type other than Tif is saved as JPEG.
            if (processDataType == ProcessDataType.Tif)
            {
                // http://tools.ietf.org/html/rfc3302#section-2.2
                // set compression to ccitt group 4 for bi-level images or lzw for all other images
                if (!targetFile.ToLower().EndsWith(".tif"))
                    targetFile += ".tif";

                // The compression is left to GdPicture's automatic choice, and the JPEG quality
                // setting is also handed to the TIFF writer.
                gdPictureStatus = gdPictureImaging.SaveAsTIFF(imageId, targetFile, TiffCompression.TiffCompressionAUTO, _fileProcessingSettings.JpegQuality);
            }
            else
            {
                if (!targetFile.ToLower().EndsWith(".jpg"))
                    targetFile += ".jpg";

                // progressive JPEG support: http://www.codeproject.com/Articles/34567/Progressive-JPEG
                gdPictureStatus = gdPictureImaging.SaveAsJPEG(imageId, targetFile, _fileProcessingSettings.JpegQuality, _fileProcessingSettings.SaveJpegProgressive);
            }

            // A failed save does not throw: the status is logged and raised through
            // GdPictureError, and ProcessFile carries on as if the save had worked.
            if (gdPictureStatus != GdPictureStatus.OK)
            {
                // errors should be processed on their own
                OnGdPictureError(this, new GdPictureError("SaveOutputFile - SaveAsJPEG", gdPictureStatus.ToString(), imageId, _sourceFile));
            }
        }

        /// <summary>
        /// stop time
        /// </summary>
        protected virtual void FinishProcessing()
        {
            // performance monitoring
            _stopwatch.Stop();
            // Depends on InitPerformanceMonitoring having run earlier in the same call.
            _log.FileProcessing($"FileProcessing took {_stopwatch.Elapsed}", LogLevel.Info);
        }

        protected virtual void RunGarbageCollector()
        {
            // cleanup garbage and run finalizer with full blocking
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // The second Collect reclaims objects whose finalizers ran during
            // WaitForPendingFinalizers.
            GC.Collect();
        }

        #endregion
    }
}
