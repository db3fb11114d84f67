/*
 * Turns a list of CSV clients into one register PDF with one tab per client, grouped in sets of
 * thirty-six tabs. InitRegisterPages walks the clients in order. It gives each tab its position
 * inside the set (0–35) and a set number counted from 1. CreateRegisterPage gives each tab a
 * CsvToRegister barcode, and gives the first tab of each set a contents list of that set's
 * clients. CreateDatevRegister builds the pages, names the file by the current time and passes
 * both to the base CreatePdf.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.IO;

namespace Evdanor.RegisterCreator.Components
{
    public class JahresAbschluss36CSVToRegisterPdfGenerator : CsvToRegisterPdfGenerator
    {
        protected IRegisterBarcodeGenerator _registerBarcodeGenerator;
        protected ILogger _log;
        private readonly string _textClientNumber = LanguageSource.Instance["SBIC_PDF_ClientNumber"];
        private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];
        /// <summary>
        /// The tab loop and the contents list both index this same list, so the listed ranges match
        /// the tabs only while its order stays as given.
        /// </summary>
        private List<CsvMandant> _mandants;
        private string _saveDir;

        public JahresAbschluss36CSVToRegisterPdfGenerator(ILogger log, Models.Settings.CSVToRegisterSetting.CSVToRegisterSetting setting, List<CsvMandant> mandants, string saveDir, IRegisterContentManager registerContentManager,
            IGdPictureActivation gdPictureActivation, Version version, bool includeLogo, int repetition = 0)
            : base(log, setting, registerContentManager, gdPictureActivation, version, includeLogo)
        {
            _log = log;
            _registerBarcodeGenerator = new RegisterBarcodeGenerator(_log);
            _mandants = mandants;
            _saveDir = saveDir;
            // A null setting skips this step. Otherwise the generic index text size and position
            // are overwritten with the 36-tab values before any page is built.
            if (setting != null)
            {
                setting.IndexTextSize = setting.Index36TextSize;
                setting.IndexTop = setting.Index36Top;
                setting.IndexLeft = setting.Index36Left;
            }
        }

        private RegisterPage CreateRegisterPage(
            string number, string name, int index, string tabText, int tabNumber, string category, int repetition)
        {
            BarcodeInformation barcodeInformation = new()
            {
                StructureType = StructureType.CsvToRegister,
                ClientNumber = number,
                ClientId = category,
                Category = "evdanor"
            };

            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation);

            TextBoxContent? tableOfContents = new TextBoxContent();
            // Only the first tab of a set carries the client list. Every other tab gets a new
            // TextBoxContent whose Lines are not set here.
            if (index == 0)
            {
                tableOfContents.Lines = new List<TextBoxLine>();
                // The list starts at the first client of the current set.
                // For 80 clients, set 1 lists clients 1–36, set 2 lists 37–72 and set 3 lists 73–80.
                for (int i = (repetition - 1) * 36; i < Math.Min(repetition * 36, _mandants.Count); i++)
                {
                    tableOfContents.Lines.Add(new TextBoxLine()
                    {
                        Text = $"{_mandants[i].Number}  -  {_mandants[i].Name}"
                    });
                }
            }

            return new RegisterPage()
            {
                Title = category,
                TableOfContents = tableOfContents,
                BarcodeValue = barcodeValue,
                TabText = tabText,
                Index = index,
                TabNumber = tabNumber,
            };
        }

        private List<RegisterPage> InitRegisterPages()
        {
            List<RegisterPage> registerPages = new List<RegisterPage>();

            // index is the tab's position within its set and repetition is the 1-based set number.
            // For client 37, index is 0 and repetition is 2, so that tab opens the second contents
            // list.
            int index = 0;
            int repetition = 1;

            foreach (CsvMandant mandant in _mandants)
            {
                // Every barcode gets the fixed client number "999999" and uses the client name as
                // its ClientId. The value becomes "#evdanor#999999#<name>". The client number is
                // printed only as tab text.
                RegisterPage registerPage = CreateRegisterPage("999999", mandant.Name, index, mandant.Number, 36, mandant.Name, repetition);
                registerPages.Add(registerPage);
                index++;

                // After the thirty-sixth tab of a set the position wraps to 0 and the set number
                // rises, so the next tab starts a new contents list.
                if (index == 36)
                {
                    index = 0;
                    repetition++;
                }
            }
            // An empty client list gives an empty page list.
            return registerPages;
        }

        public override void CreateDatevRegister()
        {
            _log.Info($"CreateDatevRegisterPdfAsync()");
            List<RegisterPage> tabs = InitRegisterPages();
            string pdfFilename = CreatePdfFilename(StructureType.CsvToRegister, _saveDir);
            CreatePdf(pdfFilename, tabs);
        }

        private string CreatePdfFilename(StructureType structureType, string dir)
        {
            string fileName = $"Jahresabschluss_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
            // The name uses local time to the second. Split cuts the name at every invalid
            // file-name character and Join puts '_' in each gap, so each such character becomes
            // one underscore.
            fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
            return Path.Combine(dir, fileName);
        }
    }
}
