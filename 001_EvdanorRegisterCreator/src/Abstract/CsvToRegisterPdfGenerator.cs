/*
 * Builds a register PDF with GdPicture from a sequence of RegisterPage objects and a
 * CSVToRegisterSetting that supplies page size, index and tab geometry. CreatePdf activates the
 * library, sets document metadata, picks a TrueType font or falls back to Helvetica Bold, and
 * optionally places a logo. It then calls AddPage once per page in order and saves the file.
 * AddPage draws the barcodes, the fitted title, client info, the table of contents matching its
 * runtime type, the rotated tab label and the hint, all with the font name CreatePdf stored.
 * CreateInhaltsverzeichnis builds an extra contents page that lists the given pages' titles
 * numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GdPicture14;
using GdPicture14.Imaging;
using Evdanor.ImageProcessing;
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.RegisterCreator.Models.Settings.CSVToRegisterSetting;
using Evdanor.Translation;

namespace Evdanor.RegisterCreator.Abstract
{
    /// <summary>
    /// Derived classes supply CreateDatevRegister; the document building, page drawing and
    /// contents-page creation here are shared by all of them.
    /// </summary>
    public abstract class CsvToRegisterPdfGenerator : RegisterPdfGenerator
    {
        /// <summary>
        /// Nothing in this class calls it; each subclass decides how it drives CreatePdf and the
        /// other helpers.
        /// </summary>
        public abstract void CreateDatevRegister();

        /// <summary>
        /// Read by AddPage and both table-of-contents methods for every coordinate and text size.
        /// Its runtime type also matters: a MyTaxesCsvToRegisterSetting routes TextBoxContent to
        /// AddTableOfContentsInNewPdf.
        /// </summary>
        private CSVToRegisterSetting _csvToRegisterSetting;

        /// <summary>
        /// Copied into the HintText of the page built by CreateInhaltsverzeichnis. While it stays
        /// empty, AddPage skips the whole hint block for that page.
        /// </summary>
        public string _hintText;

        /// <summary>
        /// Passes only the logger, content manager, activation, version and logo flag to the base
        /// class, which supplies the remaining collaborators.
        /// </summary>
        protected CsvToRegisterPdfGenerator(ILogger logger, CSVToRegisterSetting settings, IRegisterContentManager registerContentManager, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) 
            : base(logger, registerContentManager, gdPictureActivation, version, includeLogo)
        {
            _hintText = "";
            _csvToRegisterSetting = settings;
        }

        /// <summary>
        /// Takes the file wrapper, barcode generator and language source explicitly. GetFontFile
        /// checks existence through that file wrapper, and CreateInhaltsverzeichnis reads its
        /// labels from that language source.
        /// </summary>
        protected CsvToRegisterPdfGenerator(ILogger logger, CSVToRegisterSetting settings, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator, IRegisterContentManager registerContentManager, ILanguageSource languageSource, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            _hintText = "";
            _csvToRegisterSetting = settings;
        }


        /// <summary>
        /// Returns whether a file exists at pdfFileName after the save. When SaveToFile reports a
        /// non-OK status, it is also logged and written to ErrorMessage.
        /// </summary>
        public bool CreatePdf(string pdfFileName, IEnumerable<RegisterPage> registerPages)
        {
            Logger.Info("CreatePdf()");

            // Activation runs before any GdPicturePDF or GdPictureImaging object is created in
            // this method or in AddPage.
            _gdPictureActivation.ActivateGdPicture();

            using (var gdPicturePdf = new GdPicturePDF())
            {
                gdPicturePdf.NewPDF(PdfConformance.PDF_PDFAnyPDFStandard);
                // The upper-left origin and millimetre units mean every literal coordinate passed
                // in AddPage is in millimetres from the top-left corner. For example, (40, 220) is
                // 40 mm right of the left edge and 220 mm down.
                gdPicturePdf.SetOrigin(PdfOrigin.PDFOriginUpperLeftCorner);
                gdPicturePdf.SetMeasurementUnit(PdfMeasurementUnit.PDFMeasurementMillimeter);
                gdPicturePdf.SetAuthor(PDF_AUTHOR);
                gdPicturePdf.SetCreator(PDF_CREATOR);
                gdPicturePdf.SetKeywords(string.Empty);
                // Fills the "x.x.x.x" placeholder in the producer string with the version given to
                // the constructor.
                gdPicturePdf.SetProducer(PDF_PRODUCER.Replace("x.x.x.x", _version.ToString()));
                gdPicturePdf.SetSubject(string.Empty);
                gdPicturePdf.SetTitle(PDF_TITLE);

                // Helvetica Bold is registered first, so _pdfFontName stays usable when the
                // TrueType font is missing or fails to load.
                _pdfFontName = gdPicturePdf.AddStandardFont(PdfStandardFont.PDFFontHelveticaBold);

                var fontFile = GetFontFile();
                
                if (!string.IsNullOrEmpty(fontFile))
                {
                    var fontName = gdPicturePdf.AddTrueTypeFontFromFile(fontFile, false, false);

                    // GetStat reports the status of the last call, so this checks whether
                    // AddTrueTypeFontFromFile succeeded before the Helvetica name is replaced.
                    if (gdPicturePdf.GetStat() == GdPictureStatus.OK)
                    {
                        _pdfFontName = fontName;
                    }
                    else
                    {
                        Logger.Error("Failed to add Font file to pdf!");
                    }
                }
                else
                {
                    Logger.Error($"Font file '{fontFile}' not found or does not exist!");
                }

                //Logo
                if (CheckEmbeddLogo())
                {
                    var status = gdPicturePdf.GetStat();
                    Logger.Result(status == GdPictureStatus.OK, "AddImageFromBitmap( '" + LogoFile + "' )");

                    if (status != GdPictureStatus.OK)
                    {
                        _logoResourceName = null;
                    }

                    // The logo is added as a JPEG resource. Its name is kept in _logoResourceName
                    // for drawing later.
                    _logoResourceName = gdPicturePdf.AddJpegImageFromFile(LogoFile);

                    //Abmessungen des logos ermitteln
                    try
                    {
                        // Loads the logo a second time as an image only to read its pixel size. A
                        // failure here is logged and does not stop PDF creation.
                        using (var gdImage = new GdPictureImaging())
                        {
                            var gdImageId = gdImage.CreateGdPictureImageFromFile(LogoFile);
                            _logoHeightPixel = gdImage.GetHeight(gdImageId);
                            _logoWidthPixel = gdImage.GetWidth(gdImageId);
                            _logoWidthMm = 0;
                            _logoHeightMm = 0;
                            _logoLeftMm = 90;

                            //Bitmap an die Größe anpassen und rechtsbündig ausrichten
                            _imageDimensionHelper.CalcFitDimension(_logoWidthPixel, _logoHeightPixel, 100, 30, out _logoWidthMm, out _logoHeightMm);
                            // Right-aligns the logo inside the box that starts at 90 mm. For a
                            // fitted width of 60 mm, the left edge becomes 90 + 40 = 130, so the
                            // right edge sits at 190 mm.
                            _logoLeftMm = _logoLeftMm + (100 - _logoWidthMm); //rechtsbündig

                            gdImage.ReleaseGdPictureImage(gdImageId);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Exception(e);
                    }
                }

                var i = 0;
                // Pages are drawn in enumeration order, and each one becomes exactly one PDF page.
                foreach (var registerPage in registerPages.ToList())
                {
                    AddPage(gdPicturePdf, registerPage);
                    i++;
                }



                var result = gdPicturePdf.SaveToFile(pdfFileName, true);
                Logger.Result(result == GdPictureStatus.OK, $"SaveToFile: '{pdfFileName}'");
                if (result != GdPictureStatus.OK)
                {
                    Logger.Error($"SaveToFile returned: {result}");
                    ErrorMessage = result.ToString();
                }
            }

            return File.Exists(pdfFileName);
        }


        /// <summary>
        /// Starts a new page at the size set in the settings, then creates a blank white 32-bit
        /// image of the same size that is used to render the barcode. If that image cannot be
        /// created, the new page stays empty and only an error is logged.
        /// </summary>
        protected void AddPage(GdPicturePDF gdPicturePdf, RegisterPage registerPage)
        {
            var status = gdPicturePdf.NewPage(_csvToRegisterSetting.PdfWidth, _csvToRegisterSetting.PdfHeight);
            Logger.Result(status == GdPictureStatus.OK, "NewPage");

            using (var gdPicture = new GdPictureImaging())
            {
                var gdPictureImageId = gdPicture.CreateNewGdPictureImage(_csvToRegisterSetting.PdfWidth, _csvToRegisterSetting.PdfHeight, 32, GdPictureColor.White);

                if (gdPicture.GetStat() == GdPictureStatus.OK)
                {

                    // The barcode is built once from BarcodeValue and drawn twice, with the
                    // arguments (11, 28) and later (240, 28).
                    var barcodeAztec = CreateAztecBarcode(gdPicture, registerPage.BarcodeValue);

                    AddAztecBarcode(gdPicturePdf, barcodeAztec, 11, 28);

                    // FitTextSize returns the title height to use as text size, fitted with the
                    // arguments shown. The title is then drawn at x 28, y 80.
                    FitTextSize(gdPicturePdf, registerPage.Title, _pdfTextSizeHeadline, 28, 182, out var height, out var scale);

                    gdPicturePdf.SetTextSize(height);
                    gdPicturePdf.DrawText(_pdfFontName, 28, 80, registerPage.Title);


                    // With a null ClientInfo, neither this check nor the bottom-right check
                    // matches, so the page gets no client info.
                    if (registerPage.ClientInfo?.Position == PagePosition.CenterCenter)
                    {
                        AddClientInfo(gdPicturePdf, registerPage.ClientInfo, 40, 100, 200, 240);
                    }

                    // The top position of 100 applies only to ContentWithTitles and
                    // ContentListTextBox. TextBoxContent takes its origin from IndexLeft and
                    // IndexTop in the settings.
                    var baseLine = 100;
                    // Only the 36-tab layout exceeds 24. It is passed as the small flag, which
                    // shrinks index text by 6 and line spacing from 6 to 4.
                    var isEnglish = registerPage.TabNumber > 24;

                    // The type pattern is tested in case order. A null TableOfContents or any
                    // other type draws no table here.
                    switch (registerPage.TableOfContents)
                    {
                        case ContentWithTitles content:
                            AddTableOfContents(gdPicturePdf, content, 35, baseLine);
                            break;
                        case ContentListTextBox content:
                            AddTableOfContents(gdPicturePdf, content, 35, baseLine, 200, 200);
                            break;
                        case TextBoxContent content:
                            if(_csvToRegisterSetting is MyTaxesCsvToRegisterSetting)
                            {
                                AddTableOfContentsInNewPdf(gdPicturePdf, content, _csvToRegisterSetting.IndexLeft, _csvToRegisterSetting.IndexTop, isEnglish);
                            }
                            else
                            {
                                AddTableOfContents(gdPicturePdf, content, _csvToRegisterSetting.IndexLeft, _csvToRegisterSetting.IndexTop, isEnglish);
                            }
                            break;
                    }

                    // ExtraTablesOfContents must not be null, because foreach would throw. Every
                    // extra block starts at the same IndexLeft and IndexTop, so several blocks are
                    // drawn over one another.
                    foreach(var extraContent in registerPage.ExtraTablesOfContents)
                    {
                        switch (extraContent)
                        {
                            case ContentWithTitles content:
                                AddTableOfContents(gdPicturePdf, content, _csvToRegisterSetting.IndexLeft, _csvToRegisterSetting.IndexTop);
                                break;
                            case ContentListTextBox content:
                                AddTableOfContents(gdPicturePdf, content, _csvToRegisterSetting.IndexLeft, _csvToRegisterSetting.IndexTop, 0, 0);
                                break;
                            case TextBoxContent content:
                                AddTableOfContents(gdPicturePdf, content, _csvToRegisterSetting.IndexLeft, _csvToRegisterSetting.IndexTop, isEnglish);
                                break;
                        }
                    }

                    if (!string.IsNullOrEmpty(registerPage.TabText))
                    {
                        gdPicturePdf.SetTextSize(_csvToRegisterSetting.TabTextSize);

                        // TabNumber selects the 12, 24 or 36 layout, and any other value throws
                        // here and aborts the page. Index % TabNumber keeps the slot within the
                        // layout's own range.
                        float tabYStart = CalculateStringPositionWithSettings(registerPage.TabNumber, registerPage.Index % registerPage.TabNumber);

                        // The horizontal start depends on label length. A 3-character label moves
                        // 3 mm left, a 1-character label moves 2 mm right, and any other length
                        // keeps the configured TabXStart.
                        var tabXStart = _csvToRegisterSetting.TabXStart;

                        if(registerPage.TabText.Length == 3)
                        {
                            tabXStart -= 3;
                        }

                        if(registerPage.TabText.Length == 1)
                        {
                            tabXStart += 2;
                        }

                        // The rotation angle comes from the settings, and the text size was
                        // already set to TabTextSize above.
                        gdPicturePdf.DrawRotatedText(_pdfFontName, tabXStart, tabYStart, registerPage.TabText, _csvToRegisterSetting.TabRotation);
                    }

                    //Hinweis
                    if (!string.IsNullOrEmpty(registerPage.HintText))
                    {
                        // The fixed hint label is drawn at y 220, and the page's own hint text 6
                        // mm below it at y 226, each in its own size.
                        gdPicturePdf.SetTextSize(_pdfTextSizeHint);
                        gdPicturePdf.DrawText(_pdfFontName, 40, 220, PDF_HINT_TEXT);

                        gdPicturePdf.SetTextSize(_pdfTextSizeHintText);

                        gdPicturePdf.DrawText(_pdfFontName, 40, 226, registerPage.HintText);
                    }

                    //Barcode
                    AddAztecBarcode(gdPicturePdf, barcodeAztec, 240, 28);

                    //Clientinfo
                    if (registerPage.ClientInfo?.Position == PagePosition.BottomRight)
                    {
                        // Client info in the bottom-right position is drawn after the second
                        // barcode.
                        AddClientInfo(gdPicturePdf, registerPage.ClientInfo, 80, 260, 200, 280);
                    }

                    //Bereinigen
                    gdPicture.ReleaseGdPictureImage(gdPictureImageId);
                }
                else
                {
                    Logger.Error("CreateNewGdPictureImage failed");
                }
            }
        }




        /// <summary>
        /// Converts the 0-based slot to 1-based before multiplying, so slot 0 lands one offset
        /// below the layout's YStart. For example, with Tab12YStart 20 and Tab12Offset 15, page
        /// index 13 on a 12-tab register gives slot 13 % 12 = 1, and the result is 20 + 15 × 2 =
        /// 50.
        /// </summary>
        public float CalculateStringPositionWithSettings(int totalDivisions, int currentPosition)
        {
            float value = 0;
            currentPosition += 1;

            switch (totalDivisions)
            {
                case 12:
                    value = _csvToRegisterSetting.Tab12YStart + (_csvToRegisterSetting.Tab12Offset * currentPosition);
                    break;
                case 24:
                    value = _csvToRegisterSetting.Tab24YStart + (_csvToRegisterSetting.Tab24Offset * currentPosition);
                    break;
                case 36:
                    value = _csvToRegisterSetting.Tab36YStart + (_csvToRegisterSetting.Tab36Offset * currentPosition);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(totalDivisions), "Total divisions must be 12, 24 or 36");
            }


            return value;
        }

        /// <summary>
        /// Berechnet die Y-Position für einen bestimmten String innerhalb einer Seite
        /// </summary>
        /// <param name="pageHeight">Die Gesamthöhe der Seite in Pixeln</param>
        /// <param name="totalDivisions">Die Gesamtzahl der gleichmäßigen Unterteilungen</param>
        /// <param name="currentPosition">Position des Strings (0-basiert)</param>
        /// <param name="topMargin">Optionaler oberer Rand in Pixeln</param>
        /// <param name="bottomMargin">Optionaler unterer Rand in Pixeln</param>
        /// <returns>Die berechnete Y-Koordinate in Pixeln</returns>
        public static float CalculateStringPosition(float pageHeight, int totalDivisions, int currentPosition,
            float topMargin = 0, float bottomMargin = 0)
        {
            // Splits the height left after both margins into equal bands and returns the centre of
            // the requested band. For example, height 297, 12 divisions and no margins give bands
            // of 24.75, so position 2 yields 49.5 + 12.375 = 61.875.
            if (totalDivisions <= 0)
                throw new ArgumentException("Total divisions must be greater than 0", nameof(totalDivisions));

            if (currentPosition < 0 || currentPosition >= totalDivisions)
                throw new ArgumentOutOfRangeException(nameof(currentPosition),
                    "Current position must be between 0 and totalDivisions-1");

            // Berechne die Höhe pro Unterteilung
            float divisionHeight = (pageHeight - topMargin - bottomMargin) / totalDivisions;

            // Berechne die Position: Rand oben + (Position * Höhe pro Division) + halbe Höhe einer Division (für Zentrierung)
            return topMargin + (currentPosition * divisionHeight) + (divisionHeight / 2);
        }


        /// <summary>
        /// Berechnet die Y-Position für einen bestimmten String innerhalb einer Seite
        /// </summary>
        /// <param name="pageHeight">Die Gesamthöhe der Seite in Pixeln</param>
        /// <param name="totalDivisions">Die Gesamtzahl der gleichmäßigen Unterteilungen</param>
        /// <param name="currentPosition">Position des Strings (0-basiert)</param>
        /// <param name="topMargin">Optionaler oberer Rand in Pixeln</param>
        /// <param name="bottomMargin">Optionaler unterer Rand in Pixeln</param>
        /// <returns>Die berechnete Y-Koordinate in Pixeln</returns>
        public static float CalculateStringPositionTop(float pageHeight, int totalDivisions, int currentPosition,
            float topMargin = 0, float bottomMargin = 0)
        {
            // Uses the same band split as CalculateStringPosition but returns the band's top edge
            // instead of its centre. With height 297, 12 divisions and position 2, this gives
            // 49.5.
            if (totalDivisions <= 0)
                throw new ArgumentException("Total divisions must be greater than 0", nameof(totalDivisions));

            if (currentPosition < 0 || currentPosition >= totalDivisions)
                throw new ArgumentOutOfRangeException(nameof(currentPosition),
                    "Current position must be between 0 and totalDivisions-1");

            // Berechne die Höhe pro Unterteilung
            float divisionHeight = (pageHeight - topMargin - bottomMargin) / totalDivisions;

            // Berechne die Position: Rand oben + (Position * Höhe pro Division)
            return topMargin + (currentPosition * divisionHeight);
        }

        /// <summary>
        /// Pdf Seite erzeugen. Beim normalen Register
        /// </summary>
        /// <param name="gdPicturePdf"></param>
        /// <param name="textBoxContent"></param>
        protected void AddTableOfContents(GdPicturePDF gdPicturePdf, TextBoxContent textBoxContent, int left, int top, bool small = false)
        {
            // Draws each line at an x offset from left and moves top down after every line.
            // Because top is a value parameter, the caller's position does not change. The
            // enumeration value goes 14 mm left of left, non-list text 8 mm left of left, and list
            // items at left itself. With left 40, a number lands at 26, plain text at 32 and a
            // bullet item at 40.
            foreach (var line in textBoxContent.Lines)
            {
                var currentLeft = left;

                if (line.TocEnumerationValue != null)
                {
                    gdPicturePdf.SetTextSize(_csvToRegisterSetting.IndexTextSize);
                    currentLeft -= 14;
                    gdPicturePdf.DrawText(_pdfFontName, currentLeft, top, line.TocEnumerationValue);
                    currentLeft += 14;
                }

                string text = line.Text;

                if (line.IsListItem)
                {
                    // The "· " prefix is added before the "*" test, so a list item never takes the
                    // smaller starred size.
                    text = "· " + text;

                }
                else
                {
                    currentLeft -= 8;
                }

                var fontSize = _csvToRegisterSetting.IndexTextSize;

                if (text.StartsWith("*"))
                {
                    // A line starting with "*" is drawn 4 smaller and pushed right by three
                    // leading spaces. With the small flag set it loses 6 more, so the total
                    // reduction is 10.
                    fontSize -= 4;
                    text = "   " + text;
                }

                if (small)
                {
                    fontSize -= 6;
                }

                gdPicturePdf.SetTextSize(fontSize);
                gdPicturePdf.DrawText(_pdfFontName, currentLeft, top, text);
                if (!small)
                {
                    top += 6;
                }
                else
                {
                    top += 4;
                }
            }
        }


        /// <summary>
        /// Pdf Seite erzeugen.
        /// </summary>
        /// <param name="gdPicturePdf"></param>
        /// <param name="textBoxContent"></param>
        protected void AddTableOfContentsInNewPdf(GdPicturePDF gdPicturePdf, TextBoxContent textBoxContent, int left, int top, bool small = false)
        {
            // Lays out the lines with the same offsets, size reductions and spacing as
            // AddTableOfContents. AddPage calls it only for TextBoxContent when the settings are a
            // MyTaxesCsvToRegisterSetting.
            foreach (var line in textBoxContent.Lines)
            {
                var currentLeft = left;

                if (line.TocEnumerationValue != null)
                {
                    gdPicturePdf.SetTextSize(_csvToRegisterSetting.IndexTextSize);
                    currentLeft -= 14;
                    gdPicturePdf.DrawText(_pdfFontName, currentLeft, top, line.TocEnumerationValue);
                    currentLeft += 14;
                }

                string text = line.Text;

                if (line.IsListItem)
                {
                    text = "· " + text;

                }
                else
                {
                    currentLeft -= 8;
                }

                var fontSize = _csvToRegisterSetting.IndexTextSize;

                if (text.StartsWith("*"))
                {
                    fontSize -= 4;
                    text = "   " + text;
                }

                if (small)
                {
                    fontSize -= 6;
                }

                gdPicturePdf.SetTextSize(fontSize);
                gdPicturePdf.DrawText(_pdfFontName, currentLeft, top, text);
                if (!small)
                {
                    top += 6;
                }
                else
                {
                    top += 4;
                }
            }
        }


        /// <summary>
        /// Looks for the font under Resources/Fonts in the application base directory. It returns
        /// null when the file is absent, and CreatePdf then logs an error and keeps Helvetica Bold.
        /// </summary>
        protected string GetFontFile()
        {
            var fontFile = Path.Combine(AppContext.BaseDirectory, "Resources", "Fonts", "Raleway-Regular.ttf");

            if (!_fileWrapper.Exists(fontFile))
            {
                return null;
            }

            return fontFile;
        }



        /// <summary>
        /// Die letzte Registerseite ist das Inhaltsverzeichnis. Index 0 ist "Unsortiert" oder "Hochgeladene", letzte ist immer das Inhaltsverzeichnis.
        /// </summary>
        /// <param name="registerPages"></param>
        /// <returns></returns>
        public RegisterPage CreateInhaltsverzeichnis(List<RegisterPage> registerPages, string clientNumber, string clientName)
        {
            // Returns null when no page title matches the lookup in GetLastRegisterDocuments;
            // otherwise it returns the contents page. The returned page is not added to
            // registerPages, so the caller must append it.
            RegisterPage inhaltsVerzeichnis = null;

            var pagesWithTexts = new List<KeyValuePair<int, string>>(); // Tutpel ist Index+1 und Text

            // Numbering starts at 1 and follows list order. Three pages titled A, B and C become
            // the entries 1 A, 2 B and 3 C, with each number used as the line's enumeration value.
            int page = 1;
            foreach (var registerPage in registerPages)
            {

                pagesWithTexts.Add(new KeyValuePair<int, string>(page++, registerPage.Title));
            }

            var registerDocuments = GetLastRegisterDocuments(registerPages);

            if (registerDocuments != null)
            {
                var barcodeValue = registerDocuments.BarcodeValue;

                var content = new TextBoxContent();

                foreach (var item in pagesWithTexts)
                {
                    // Entries are non-list lines, so AddTableOfContents draws the number 14 mm and
                    // the title 8 mm left of the index position.
                    content.Lines.Add(new TextBoxLine() { Text = item.Value, FontSize = 16, IsListItem = false, TocEnumerationValue = item.Key.ToString() });
                }

                // Client info is placed bottom right, so AddPage draws it after the second
                // barcode. The labels come from the language source, and the name and number from
                // the arguments.
                var clientInfo = new ClientInfo()
                {
                    Position = PagePosition.BottomRight,
                    ClientNameLabel = _languageSource[$"SBIC_PDF_ClientName"],
                    ClientName = clientName,
                    ClientNumberLabel = _languageSource["SBIC_PDF_ClientNumber"],
                    ClientNumber = clientNumber
                };


                // No TabText is set, so AddPage draws no tab label on this page. The barcode is
                // taken from the matched page, so both pages share one barcode value.
                inhaltsVerzeichnis = new RegisterPage()
                {
                    Title = _languageSource[$"SBIC_PDF_Inhaltsverzeichnis"],
                    ClientInfo = clientInfo,
                    TableOfContents = content,
                    BarcodeValue = barcodeValue,
                    HintText = _hintText
                };
            }

            return inhaltsVerzeichnis;
        }

        private RegisterPage GetLastRegisterDocuments(IEnumerable<RegisterPage> registerPages)
        {
            // Matching is a lowercase substring test. A page containing "unsortiert" wins even if
            // a "hochgeladene" page comes earlier in the list, and a null Title on a checked page
            // throws.
            var currentPage = registerPages.FirstOrDefault(r => r.Title.ToLower().Contains("unsortiert"));

            if (currentPage == null)
            {
                currentPage = registerPages.FirstOrDefault(r => r.Title.ToLower().Contains("hochgeladene"));
            }

            return currentPage;
        }
    }
}
