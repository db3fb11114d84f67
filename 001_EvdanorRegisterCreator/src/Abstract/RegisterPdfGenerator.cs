/*
 * Renders register cover sheets into a single PDF/A file with GdPicture, one A4 page for each
 * RegisterPage. CreatePdf activates GdPicture and sets the document metadata. It then picks the
 * font: Raleway if its file is found, Times Italic otherwise. Next it embeds and sizes an optional
 * JPEG logo, calls the virtual AddPage for every page, and saves. AddPage places barcodes, logo,
 * headline, client info, table of contents, hint and a version label at fixed millimetre
 * positions, using FitTextSize to shrink text that would overflow. The font resource name and the
 * logo's fitted position and size are fields set in CreatePdf before any page is drawn.
 */
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.ImageProcessing.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Progress;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evdanor.RegisterCreator.Abstract
{
    /// <summary>
    /// Subclasses reuse CreatePdf and may override AddPage to change the layout. Every drawing
    /// helper takes the open GdPicturePDF and draws with the font held in _pdfFontName.
    /// </summary>
    public abstract class RegisterPdfGenerator
    {
        protected readonly ILogger Logger;
        protected IFileWrapper _fileWrapper;
        protected IRegisterBarcodeGenerator BarcodeGenerator;
        protected readonly IRegisterContentManager _registerContentManager;

        protected ILanguageSource _languageSource;
        protected IGdPictureActivation _gdPictureActivation;
        protected IImageDimensionHelper _imageDimensionHelper;

        // the generators read the logger and barcode generator under these names
        protected ILogger _log => Logger;
        protected ILogger _logger => Logger;
        protected IRegisterBarcodeGenerator _registerBarcodeGenerator => BarcodeGenerator;

        /// <summary>
        /// CreatePdf also sets a top-left origin, so every coordinate in this class is millimetres
        /// from the top-left page corner, with y growing downward.
        /// </summary>
        protected const PdfConformance PDF_CONFORMANCE = PdfConformance.PDF_A_3b;
        protected const PdfMeasurementUnit PDF_MEASUREMENT_UNIT = PdfMeasurementUnit.PdfMeasurementUnitMillimeter;
        protected const string PDF_AUTHOR = "evdanor. by Northwind Docs GmbH";
        protected const string PDF_CREATOR = "Evdanor.RegisterCreator";
        protected const string PDF_KEYWORDS = "";
        /// <summary>
        /// CreatePdf replaces the x.x.x.x placeholder with _version.
        /// </summary>
        protected const string PDF_PRODUCER = "Evdanor.RegisterCreator Version x.x.x.x";
        protected const string PDF_SUBJECT = "";
        protected const string PDF_TITLE = "evdanor. Register";
        protected const string PDF_HINT_TEXT = "Hinweis:";
        /// <summary>
        /// Bullet put in front of list-item lines in AddTableOfContents.
        /// </summary>
        protected const char PDF_CONTENT_LIST_DOT = '·'; // Alt+0183
        /// <summary>
        /// Left margin in mm for the headline and both barcodes. The headline may run to 28 mm
        /// before the right edge, which is 154 mm of the 210 mm page.
        /// </summary>
        protected const int PDF_MARGIN_LEFT = 28;

        /// <summary>
        /// Logo box of at most 100 x 30 mm, 50 mm from the top, spanning 90 to 190 mm across.
        /// LOGO_MARGIN_TOP_MM and LOGO_MAX_WIDTH_MM are also reused elsewhere as plain 50 mm and
        /// 100 mm layout offsets.
        /// </summary>
        protected const int LOGO_MARGIN_LEFT_MM = 90;
        protected const int LOGO_MARGIN_TOP_MM = 50;
        protected const int LOGO_MAX_WIDTH_MM = 100;
        protected const int LOGO_MAX_HEIGHT_MM = 30;

        /// <summary>
        /// Resource name of the font used to draw and measure all text. It must be set in CreatePdf
        /// before any page is added.
        /// </summary>
        protected string _pdfFontName = "";
        /// <summary>
        /// Resource name of the embedded logo image; while null, pages are drawn without a logo.
        /// </summary>
        protected string _logoResourceName;

        // see https://www.pdflib.com/fileadmin/pdflib/pdf/blog/PDF_font_sizes.pdf
        protected int _pdfTextSizeHeadline = 30;
        protected int _pdfTextSizeContentsListBig = 20;
        protected int _pdfTextSizeContentsListText = 14;
        protected int _pdfTextSizeHint = 14;
        protected int _pdfTextSizeHintText = 12;

        /// <summary>
        /// Default logo placement and size, replaced by the measured fit when a logo is embedded.
        /// </summary>
        protected int _logoLeftMm = LOGO_MARGIN_LEFT_MM;
        protected int _logoWidthMm = LOGO_MAX_WIDTH_MM;
        protected int _logoHeightMm = LOGO_MAX_HEIGHT_MM;
        protected int _logoWidthPixel;
        protected int _logoHeightPixel;

        protected Version _version;
        protected bool _includeLogo;

        /// <summary>
        /// Requires the activation object and leaves the file wrapper, barcode generator and
        /// language source null for InitDependencies to fill with defaults. Any null argument
        /// throws.
        /// </summary>
        protected RegisterPdfGenerator(ILogger logger, IRegisterContentManager registerContentManager, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
        {
            Logger = logger ?? throw new Exception("ILogger not initialized!");
            _registerContentManager = registerContentManager ?? throw new Exception("IRegisterContentManager not initialized!");
            _gdPictureActivation = gdPictureActivation ?? throw new Exception("IGdPictureActivation not initialized!");
            _version = version ?? throw new Exception("Version not initialized!");
            _includeLogo = includeLogo;

            Init();
        }


        /// <summary>
        /// Takes injected file wrapper, barcode generator and language source. Activation is not
        /// passed here, so InitDependencies creates a GdPictureActivation.
        /// </summary>
        protected RegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator, IRegisterContentManager registerContentManager, ILanguageSource languageSource, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
        {
            Logger = logger ?? throw new Exception("ILogger not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            BarcodeGenerator = registerBarcodeGenerator ?? throw new Exception("IRegisterBarcodeGenerator not initialized!");
            _registerContentManager = registerContentManager ?? throw new Exception("IRegisterContentManager not initialized!");
            _languageSource = languageSource ?? throw new Exception("ILanguageSource not initialized!");
            _version = version ?? throw new Exception("Version not initialized!");
            _includeLogo = includeLogo;

            Init();
        }


        protected void Init()
        {
            InitDependencies();
        }


        /// <summary>
        /// Fills only the dependencies that are still null, so injected ones are kept. Neither
        /// constructor sets _imageDimensionHelper, so it is always the default helper.
        /// </summary>
        protected void InitDependencies()
        {
            if (_fileWrapper == null)
            {
                _fileWrapper = new Helper.Wrapper.FileWrapper();
            }

            if (BarcodeGenerator == null)
            {
                BarcodeGenerator = new Components.RegisterBarcodeGenerator(Logger);
            }

            if (_languageSource == null)
            {
                _languageSource = LanguageSource.Instance;
            }

            if (_gdPictureActivation == null)
            {
                _gdPictureActivation = new GdPictureActivation(Logger);
            }

            if (_imageDimensionHelper == null)
            {
                _imageDimensionHelper = new ImageProcessing.Helper.ImageDimensionHelper();
            }
        }


        /// <summary>
        /// Set to the GdPicture status text only when saving returns a non-OK status.
        /// </summary>
        public string ErrorMessage { get; protected set; }

        /// <summary>
        /// Path of the JPEG logo; it is embedded only if this file exists and includeLogo was true.
        /// </summary>
        public string LogoFile { get; set; }


        /// <summary>
        /// Builds the whole document in memory, adding one A4 page for each register page, then
        /// writes it to pdfFileName. The result is whether a file exists at that path once saving
        /// ends.
        /// </summary>
        public bool CreatePdf(string pdfFileName, IEnumerable<RegisterPage> registerPages, IProgress<ProgressModel> progress = null)
        {
            Logger.Info($"CreatePdf()");

            // Activation runs before any GdPicture object is created.
            _gdPictureActivation.ActivateGdPicture();

            using (GdPicturePDF pdf = new GdPicturePDF())
            {
                pdf.NewPDF(PDF_CONFORMANCE);
                pdf.SetOrigin(PdfOrigin.PdfOriginTopLeft);
                pdf.SetMeasurementUnit(PDF_MEASUREMENT_UNIT);

                pdf.SetAuthor(PDF_AUTHOR);
                pdf.SetCreator(PDF_CREATOR);
                pdf.SetKeywords(PDF_KEYWORDS);
                pdf.SetProducer(PDF_PRODUCER.Replace("x.x.x.x", _version.ToString()));
                pdf.SetSubject(PDF_SUBJECT);
                pdf.SetTitle(PDF_TITLE);

                // Times Italic is the fallback and stays the font when the Raleway file is missing
                // or cannot be embedded. The font must be chosen before AddPage, because all text
                // drawing and width measurement uses _pdfFontName.
                _pdfFontName = pdf.AddStandardFont(PdfStandardFont.PdfStandardFontTimesItalic);
                string fontFile = GetFontFile();
                if (!string.IsNullOrEmpty(fontFile))
                {
                    var fontResource = pdf.AddTrueTypeFontFromFile(fontFile, false, false, true);
                    if (pdf.GetStat() == GdPictureStatus.OK)
                    {
                        _pdfFontName = fontResource;
                    }
                    else
                    {
                        Logger.Error($"Failed to add Font file to pdf!");
                    }
                }
                else
                {
                    Logger.Error($"Font file '{fontFile}' not found or does not exist!");
                }

                if (CheckEmbeddLogo())
                {
                    var pdfStatus = pdf.GetStat();
                    Logger.Result(pdfStatus == GdPictureStatus.OK, $"AddImageFromBitmap( '{LogoFile}' )");
                    if (pdfStatus != GdPictureStatus.OK) _logoResourceName = null;

                    // The logo is added once as a document resource and then drawn by name on
                    // every page.
                    _logoResourceName = pdf.AddJpegImageFromFile(LogoFile);

                    // calc logo size
                    try
                    {
                        // Reads the logo's pixel size and lets CalcFitDimension turn it into a
                        // width and height within the 100 x 30 mm box.
                        using (var gdPictureImaging = new GdPictureImaging())
                        {
                            int imageId = gdPictureImaging.CreateGdPictureImageFromFile(LogoFile);
                            _logoHeightPixel = gdPictureImaging.GetHeight(imageId);
                            _logoWidthPixel = gdPictureImaging.GetWidth(imageId);

                            _logoWidthMm = 0;
                            _logoHeightMm = 0;

                            _logoLeftMm = LOGO_MARGIN_LEFT_MM;

                            _imageDimensionHelper.CalcFitDimension(_logoWidthPixel, _logoHeightPixel, LOGO_MAX_WIDTH_MM, LOGO_MAX_HEIGHT_MM, out _logoWidthMm, out _logoHeightMm);
                            // Right-aligns the logo in its box. With a fitted width of 60 mm the
                            // left edge moves from 90 to 130 mm, so the right edge stays at 190
                            // mm.
                            _logoLeftMm += LOGO_MAX_WIDTH_MM - _logoWidthMm;

                            gdPictureImaging.ReleaseGdPictureImage(imageId);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while sizing is only logged; the logo is still drawn with
                        // whatever size values are set at that point.
                        Logger.Exception(ex);
                    }
                }

                // Number of pages already added, used for the progress percentage.
                int counter = 0;
                // Materialised once so that Count is available for the percentage.
                var pages = registerPages.ToList();
                foreach (RegisterPage registerPage in pages)
                {
                    AddPage(pdf, registerPage.BarcodeValue, registerPage.Title, registerPage.ClientInfo, registerPage.TableOfContents, registerPage.HintText, _logoResourceName);
                    // Exceptions from building or reporting progress are swallowed so they never
                    // stop page generation.
                    try
                    {
                        // The percentage is taken before counter increments, so 4 pages report 0,
                        // 25, 50 and 75, and 100 is never reported here. With no pages the loop
                        // never runs, so the division cannot meet zero.
                        var progressModel = new ProgressModel()
                        {
                            PercentageComplete = counter * 100 / pages.Count
                        };

                        if (progress != null)
                        {
                            progress.Report(progressModel);
                        }
                    }
                    catch (Exception)
                    {
                        // nothing to do
                    }

                    counter++;
                }

                // A non-OK status is logged and stored in ErrorMessage; the method's result still
                // comes from File.Exists below.
                var status = pdf.SaveToFile(pdfFileName, true);
                Logger.Result(status == GdPictureStatus.OK, $"SaveToFile: '{pdfFileName}'");
                if (status != GdPictureStatus.OK)
                {
                    Logger.Error($"SaveToFile returned: {status.ToString()}");
                    ErrorMessage = status.ToString();
                }
            }

            return File.Exists(pdfFileName);
        }


        /// <summary>
        /// Draws one page from top to bottom: barcode at 11 mm, optional logo, headline at 80 mm,
        /// and client info when placed CenterCenter. Then come the table of contents from x 35 / y
        /// 100, the optional hint at 220/226 mm, a second barcode at 240 mm, client info when
        /// placed BottomRight, and the version label.
        /// </summary>
        protected virtual void AddPage(GdPicturePDF gdPicturePdf, string barcodeData, string headlineText, ClientInfo clientInfo, TableOfContents tableOfContents, string hintText, string logoResourceName = null)
        {
            // Size is 210 x 297 in millimetres, the unit set in CreatePdf.
            var newPage = gdPicturePdf.NewPage(210, 297); // A4 DIN

            {
                Logger.Result(newPage == GdPictureStatus.OK, "NewPage");

                using (GdPictureImaging gdPictureImaging = new GdPictureImaging())
                {
                    // Nothing is drawn unless creating this image succeeds. The same imaging
                    // instance is used to size the barcode.
                    int imageId = gdPictureImaging.CreateNewGdPictureImage(210, 297, 32, GdPictureColor.White);
                    if (gdPictureImaging.GetStat() == GdPictureStatus.OK)
                    {
                        // The barcode is sized once, and the same object is drawn at the top and
                        // at the bottom.
                        var aztecSizeTop = CreateAztecBarcode(gdPictureImaging, barcodeData);
                        AddAztecBarcode(gdPicturePdf, aztecSizeTop, 11, PDF_MARGIN_LEFT);

                        // add logo
                        if (logoResourceName != null)
                        {
                            var pdfStatus = gdPicturePdf.DrawImage(logoResourceName, _logoLeftMm, LOGO_MARGIN_TOP_MM, _logoWidthMm, _logoHeightMm);
                            Logger.Result(pdfStatus == GdPictureStatus.OK, $"DrawImage( '{LogoFile}' )");
                        }

                        // add headline
                        FitTextSize(gdPicturePdf, headlineText, _pdfTextSizeHeadline, PDF_MARGIN_LEFT, 210 - PDF_MARGIN_LEFT, out int fittedFontSize, out float calculatedWidth);
                        // The headline shrinks from size 30 in steps of 1 until it fits the 154 mm
                        // between the margins.
                        gdPicturePdf.SetTextSize(fittedFontSize);
                        gdPicturePdf.DrawText(_pdfFontName, PDF_MARGIN_LEFT, 80, headlineText);

                        // add CenterCenter pagePosition
                        if (clientInfo?.Position == PagePosition.CenterCenter)
                        {
                            // Client info here spans x 40 to 200, so the client name is fitted to
                            // 160 mm, starting at y 100.
                            AddClientInfo(gdPicturePdf, clientInfo, 40, LOGO_MAX_WIDTH_MM, 200, 240);
                        }

                        // add table of contents
                        int column2Margin = LOGO_MAX_WIDTH_MM;

                        // Only these three content types are drawn; any other TableOfContents, or
                        // null, leaves the area empty. Left is 35 mm, and column2Margin is passed
                        // as the top, so content starts at y 100.
                        switch (tableOfContents)
                        {
                            case ContentWithTitles ctwt:
                                AddTableOfContents(gdPicturePdf, ctwt, 35, column2Margin);
                                break;

                            case ContentListTextBox clt:
                                // 200, 200 are the right and bottom of the text box, which is used
                                // only when the text is not markdown.
                                AddTableOfContents(gdPicturePdf, clt, 35, column2Margin, 200, 200);
                                break;

                            case TextBoxContent tb:
                                AddTableOfContents(gdPicturePdf, tb, 35, column2Margin);
                                break;
                        }


                        // add HintText
                        if (hintText != null)
                        {
                            gdPicturePdf.SetTextSize(_pdfTextSizeHint);
                            gdPicturePdf.DrawText(_pdfFontName, 40, 220, PDF_HINT_TEXT);

                            gdPicturePdf.SetTextSize(_pdfTextSizeHintText);
                            gdPicturePdf.DrawText(_pdfFontName, 40, 226, hintText);
                        }

                        // add bottom barcode
                        AddAztecBarcode(gdPicturePdf, aztecSizeTop, 240, PDF_MARGIN_LEFT);

                        // add BottomRight pagePosition
                        if (clientInfo?.Position == PagePosition.BottomRight)
                        {
                            // The client name here is fitted to 120 mm (x 80 to 200), starting at
                            // y 260.
                            AddClientInfo(gdPicturePdf, clientInfo, 80, 260, 200, 280);
                        }

                        // finally, write the version as rotated text at the left page edge
                        AddIndexCreatorVersionWatermark(gdPicturePdf);

                        gdPictureImaging.ReleaseGdPictureImage(imageId);
                    }
                    else
                    {
                        Logger.Error("CreateNewGdPictureImage failed");
                    }
                }
            }
        }

        /// <summary>
        /// Draws at the given left/top using the barcode's version, error correction, quiet zone
        /// and module size; its Width and Height are not passed.
        /// </summary>
        protected void AddAztecBarcode(GdPicturePDF gdPicturePdf, BarcodeAztec barcode, int top, int left)
        {
            gdPicturePdf.DrawBarcodeAztec(barcode.Data,
                    barcode.BarcodeAztecCodeVersion,
                    barcode.EccPercent,
                    barcode.QuietZone,
                    barcode.ModuleSize,
                    left,
                    top,
                    barcode.FillColor);
        }

        /// <summary>
        /// Builds the Aztec settings and asks GdPicture for the resulting size. The barcode keeps
        /// the 27x27 version set here; only Width and Height come from the sizing call.
        /// </summary>
        protected BarcodeAztec CreateAztecBarcode(GdPictureImaging gdPictureImaging, string data)
        {
            // Create the new barcode object, and set parameters for getting size
            BarcodeAztec barcode = new BarcodeAztec()
            {
                Data = data,
                Width = 0, // need the size to generate, so start with 0
                Height = 0, // need the size to generate, so start with 0
                FillColor = GdPictureColor.Black,
                BackColor = GdPictureColor.White,

                EccPercent = 23,
                ModuleSize = 5,
                BarcodeAztecCodeVersion = BarcodeAztecCodeVersion.BarcodeAztecCodeVersion27x27,
                QuietZone = 0,
                Angle = 0
            };

            // Create sizing variables, and call get size routine            
            BarcodeAztecCodeVersion codeVersion = barcode.BarcodeAztecCodeVersion;
            int aztecWidth = 0;
            int aztecHeight = 0;

            // get aztec size
            gdPictureImaging.BarcodeAztecGetSize(barcode.Data,
                ref codeVersion,
                barcode.EccPercent,
                barcode.QuietZone,
                barcode.ModuleSize,
                ref aztecWidth,
                ref aztecHeight);

            // Create a GdPictureImage and set sizes
            double actualWidthInMM = 26.458333333333333 / 100 * aztecWidth;
            double actualHeightInMM = 26.458333333333333 / 100 * aztecHeight;
            // Each size unit becomes 0.26458333 mm, rounded to a whole millimetre: 100 units give
            // 26.46, stored as 26.
            barcode.Width = Convert.ToInt32(actualWidthInMM);
            barcode.Height = Convert.ToInt32(actualHeightInMM);

            return barcode;
        }


        /// <summary>
        /// Draws the tax year 12 mm above top if it is present, then the client name at top fitted
        /// to right minus left, then the client number 12 mm below. Labels sit at left, and values
        /// 50 mm further right via LOGO_MARGIN_TOP_MM.
        /// </summary>
        protected void AddClientInfo(GdPicturePDF gdPicturePdf, ClientInfo clientInfo, int left, int top, int right, int bottom)
        {
            int margin = 6;
            int fontSizeClient = 20;
            int fontSizeClientNumber = 16;
            int fontSizeTaxYear = 22;

            // draw TaxYear only if it's not empty
            if (!string.IsNullOrEmpty(clientInfo.TaxYear))
            {
                gdPicturePdf.SetTextSize(fontSizeTaxYear);
                gdPicturePdf.DrawText(_pdfFontName, left, top - margin - margin, "Steuerjahr");
                gdPicturePdf.DrawText(_pdfFontName, left + LOGO_MARGIN_TOP_MM, top - margin - margin, clientInfo.TaxYear);
            }

            // draw ClientName
            FitTextSize(gdPicturePdf, clientInfo.ClientName, fontSizeClient, left, right, out int fittedFontSize, out float calculatedWidth);
            gdPicturePdf.SetTextSize(fittedFontSize);
            gdPicturePdf.DrawText(_pdfFontName, left, top, clientInfo.ClientName);
            top += margin + margin;

            // draw ClientNumber 
            gdPicturePdf.SetTextSize(fontSizeClientNumber);
            gdPicturePdf.DrawText(_pdfFontName, left, top, clientInfo.ClientNumberLabel);
            gdPicturePdf.DrawText(_pdfFontName, left + LOGO_MARGIN_TOP_MM, top, clientInfo.ClientNumber);
        }


        /// <summary>
        /// Simple text representation for the content list. \n is used for line-breaks.
        /// Limitations: line length, new-lines
        /// Alternative is <see cref="AddTableOfContents(GdPicturePDF, ContentListTextBox, int, int, int, int)"/>
        /// </summary>
        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, string contentListText, int left, int top, int right, int bottom)
        {
            gdPicturePdf.SetTextSize(_pdfTextSizeContentsListText);

            // draw a TextBox, that keeps line-breaks
            gdPicturePdf.DrawTextBox(_pdfFontName, left, top, right, bottom,
                TextAlignment.TextAlignmentNear,
                TextAlignment.TextAlignmentNear,
                contentListText, false);
        }

        /// <summary>
        /// Draws one line for each entry, each 6 mm below the previous, with optional enumeration
        /// and indentation. With left 35, a non-list line at indent level 2 puts its enumeration at
        /// 45 and its text at 55; a list item without enumeration starts at 35 with a bullet.
        /// </summary>
        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, TextBoxContent textBoxContent, int left, int top)
        {
            foreach (var lineContent in textBoxContent.Lines)
            {
                int marginLeft = left;

                if (lineContent.TocEnumerationValue != null)
                {
                    // indent using TocEnumerationIndentLevel
                    marginLeft += 5 * lineContent.TocEnumerationIndentLevel;

                    // draw TocEnumeration
                    gdPicturePdf.SetTextSize(lineContent.FontSize);
                    gdPicturePdf.DrawText(_pdfFontName, marginLeft, top, lineContent.TocEnumerationValue);

                    marginLeft += 5;
                }

                string text = lineContent.Text;
                if (lineContent.IsListItem)
                {
                    text = $"{PDF_CONTENT_LIST_DOT} {text}";
                }
                else
                {
                    marginLeft += 5;
                }

                // check if text fits
                int right = 210 - left;
                FitTextSize(gdPicturePdf, text, lineContent.FontSize, left, right, out int fittedFontSize, out float calculatedWidth);

                gdPicturePdf.SetTextSize(fittedFontSize);
                gdPicturePdf.DrawText(_pdfFontName, marginLeft, top, text);
                top += 6;
            }
        }


        /// <summary>
        /// uses a available TextBoxContent-Parser to explode the text content. Alternative is <see cref="AddTableOfContents(GdPicturePDF, string, int , int, int , int)"/>
        /// </summary>
        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, ContentListTextBox contentListTextBox, int left, int top, int right, int bottom)
        {
            if (contentListTextBox.IsMarkDown)
            {
                TextBoxContent filledContent = ExplodeMarkdownText(contentListTextBox.Text);
                // Markdown text is parsed into lines and drawn line by line; right and bottom
                // matter only for the plain text box.
                AddTableOfContents(gdPicturePdf, filledContent, left, top);
            }
            else
            {
                AddTableOfContents(gdPicturePdf, contentListTextBox.Text, left, top, right, bottom);
            }
        }


        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, ContentWithTitles contentWithTitles, int left, int top)
        {
            AddTableOfContents(
                gdPicturePdf,
                contentWithTitles.Label1,
                contentWithTitles.Value1,
                contentWithTitles.Label2,
                contentWithTitles.Value2,
                contentWithTitles.Text, left, top);
        }


        /// <summary>
        /// Draws the parsed text 12 mm below top, then two label/value rows at fixed y 248 and 255
        /// with labels at x 78. The value column starts at least 50 mm after the labels and widens
        /// to the wider label's width plus 5: a label 62.3 mm wide puts the values at 78 + 67 =
        /// 145.
        /// </summary>
        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, string label1, string value1, string label2, string value2, string text, int left, int top)
        {
            int margin = 6;
            int minLabel2Margin = LOGO_MARGIN_TOP_MM;

            // Without text this stays empty, and only the label rows are drawn.
            TextBoxContent textContent = new TextBoxContent();
            if (text != null)
            {
                textContent = ExplodeMarkdownText(text);
            }

            // Labels are fitted to 210 − left − 78 mm and values to 210 − left − 128 mm, shrinking
            // from size 20; with left 35 that gives 97 and 47 mm.
            FitTextSize(gdPicturePdf, label1, _pdfTextSizeContentsListBig, 78, 210 - left, out int label1FittedFontSize, out float label1CalculatedWidth);
            FitTextSize(gdPicturePdf, value1, _pdfTextSizeContentsListBig, 128, 210 - left, out int value1FittedFontSize, out float valueCalculatedWidth);
            FitTextSize(gdPicturePdf, label2, _pdfTextSizeContentsListBig, 78, 210 - left, out int label2FittedFontSize, out float label2CalculatedWidth);
            FitTextSize(gdPicturePdf, value2, _pdfTextSizeContentsListBig, 128, 210 - left, out int value2FittedFontSize, out valueCalculatedWidth);

            if (label1CalculatedWidth > minLabel2Margin)
            {
                minLabel2Margin = (int)label1CalculatedWidth + 5;
            }

            if (label2CalculatedWidth > minLabel2Margin)
            {
                minLabel2Margin = (int)label2CalculatedWidth + 5;
            }

            top += margin + margin;

            AddTableOfContents(gdPicturePdf, textContent, left, top);

            gdPicturePdf.SetTextSize(label1FittedFontSize);
            gdPicturePdf.DrawText(_pdfFontName, 78, 248, label1);
            gdPicturePdf.SetTextSize(value1FittedFontSize);
            gdPicturePdf.DrawText(_pdfFontName, 78 + minLabel2Margin, 248, value1);

            gdPicturePdf.SetTextSize(label2FittedFontSize);
            gdPicturePdf.DrawText(_pdfFontName, 78, 255, label2);
            gdPicturePdf.SetTextSize(value2FittedFontSize);
            gdPicturePdf.DrawText(_pdfFontName, 78 + minLabel2Margin, 255, value2);
        }


        /// <summary>
        /// The label is the fixed prefix followed by the version passed to the constructor.
        /// </summary>
        protected void AddIndexCreatorVersionWatermark(GdPicturePDF gdPicturePdf)
        {
            Version v = _version;
            string text = $"sb.IC {v}";

            // small rotated text at the left page edge
            gdPicturePdf.SetTextSize(7);
            gdPicturePdf.DrawRotatedText(_pdfFontName, 10, 140, text, 270);
        }


        /// <summary>
        /// Splits on '\n' and stops at the first empty line. A line wrapped in '*' becomes a
        /// size-10 heading without the asterisks; any other line becomes a size-14 list item with a
        /// leading "- " removed. Example: "*Bank*\n- Statements\n\nRest" gives heading "Bank" and
        /// item "Statements", and "Rest" is dropped.
        /// </summary>
        protected TextBoxContent ExplodeMarkdownText(string text)
        {
            var textContent = new TextBoxContent();

            var lines = text.Split('\n');
            foreach (var line in lines)
            {
                string lineText = line;

                if (string.IsNullOrEmpty(lineText))
                {
                    // don't add empty lines. This cuts the section at empty line
                    break;
                }
                else if (lineText.Length > 1 && lineText[0] == '*' && lineText[lineText.Length - 1] == '*')
                {
                    // not a list item, it's a section header!
                    lineText = lineText.Substring(1, lineText.Length - 2);
                    textContent.Lines.Add(new TextBoxLine { Text = lineText, FontSize = 10 });
                }
                else
                {
                    // Reuses the parameter for the current line; the split has already been taken,
                    // so the loop is unaffected.
                    text = lineText;
                    if (text.StartsWith("- "))
                    {
                        text = text.Substring(2);
                    }

                    textContent.Lines.Add(new TextBoxLine { Text = text, FontSize = 14, IsListItem = true });
                }
            }


            return textContent;
        }


        /// <summary>
        /// fits text to rectangle width
        /// </summary>
        /// <param name="fittedTextSize">the text font size, for the text to fit into given rectangle width</param>
        protected void FitTextSize(GdPicturePDF gdPicturePdf, string text, int textSize, int left, int right, out int fittedTextSize, out float calculatedWidth)
        {
            FitTextSize(gdPicturePdf, text, textSize, right - left, out fittedTextSize, out calculatedWidth);
        }

        /// <summary>
        /// Measures the text at the start size and lowers the size by 1 until the width is at most
        /// maxWidth. Example: with maxWidth 154 and width 170 at size 30, sizes 29, 28 and so on
        /// are tried until one fits. calculatedWidth returns the width at the final size.
        /// </summary>
        protected void FitTextSize(GdPicturePDF gdPicturePdf, string text, int textSize, int maxWidth, out int fittedTextSize, out float calculatedWidth)
        {
            calculatedWidth = gdPicturePdf.GetTextWidth(_pdfFontName, textSize, text);
            fittedTextSize = textSize;

            // reduce font size, until text fits
            while (calculatedWidth > maxWidth)
            {
                fittedTextSize = fittedTextSize - 1;

                // re-calculate width
                calculatedWidth = gdPicturePdf.GetTextWidth(_pdfFontName, fittedTextSize, text);
            }

            if (fittedTextSize != textSize)
            {
                // re-calculate width
                calculatedWidth = gdPicturePdf.GetTextWidth(_pdfFontName, fittedTextSize, text);
            }
        }


        /// <summary>
        /// Looks for Raleway-Regular.ttf under Views/Resources in the application base directory.
        /// Returns null when it is missing, so CreatePdf keeps the standard font.
        /// </summary>
        protected string GetFontFile()
        {
            string assemblyPath = AppContext.BaseDirectory;
            string fontFile = Path.Combine(assemblyPath, "Views", "Resources", "Raleway-Regular.ttf");

            if (!_fileWrapper.Exists(fontFile))
            {
                return null;
            }

            return fontFile;
        }

        /// <summary>
        /// True only when the logo file exists and includeLogo was set. An exception from the
        /// existence check is logged and treated as no logo.
        /// </summary>
        protected bool CheckEmbeddLogo()
        {
            try
            {
                return _fileWrapper.Exists(LogoFile) && _includeLogo;
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }
    }
}
