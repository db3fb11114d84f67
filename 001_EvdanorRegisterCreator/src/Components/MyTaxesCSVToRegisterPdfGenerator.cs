/*
 * Builds a MyTaxes register for CSV clients. Each client gets one tab per structure from
 * CSVStructure.GetCSVMyTaxes, numbered from 1. When the base CreateInhaltsverzeichnis returns a
 * contents page, that page is placed in front of the client's tabs. InitRegisterPages remembers
 * the first client's contents page in _indexPage. CreateDatevRegister uses that reference to lift
 * the page out into a separate "index_" file, then writes the remaining tabs to the main PDF.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.CSVStructure;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.IO;

namespace Evdanor.RegisterCreator.Components
{
    public class MyTaxesCSVToRegisterPdfGenerator : CsvToRegisterPdfGenerator
    {
        protected IRegisterBarcodeGenerator _registerBarcodeGenerator;
        protected ILogger _log;
        private readonly string _textClientNumber = LanguageSource.Instance["SBIC_PDF_ClientNumber"];
        private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];
        private List<CsvMandant> _mandants;
        private string _saveDir;
        /// <summary>
        /// InitRegisterPages sets this and CreateDatevRegister reads it. It holds the first
        /// client's contents page or null, and only that one page is ever split off.
        /// </summary>
        private RegisterPage? _indexPage;

        public MyTaxesCSVToRegisterPdfGenerator(ILogger log, Models.Settings.CSVToRegisterSetting.CSVToRegisterSetting setting, List<CsvMandant> mandants, string saveDir, IRegisterContentManager registerContentManager,
            IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
        : base(log, setting, registerContentManager, gdPictureActivation, version, includeLogo)
        {
            _log = log;
            _registerBarcodeGenerator = new RegisterBarcodeGenerator(_log);
            _mandants = mandants;
            _saveDir = saveDir;
        }

        private RegisterPage CreateRegisterPage(
            string number, string name, int index, string tabText, int tabNumber, string category)
        {
            // For client 10001 and structure "Belege" the generator gives
            // #meinesteuer#10001#Belege. For this structure type the fields are inserted without
            // character conversion.
            BarcodeInformation barcodeInformation = new()
            {
                StructureType = StructureType.CsvToRegister,
                ClientNumber = number, 
                ClientId = category,
                Category = "meinesteuer"
            };

            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation);

            // The default contents entry is picked by tab position, so the default list needs an
            // entry for every position the structure loop produces.
            TextBoxContent? tableOfContents = CSVStructure.GetMyTaxesDefaultToc()[index];

            // Each tab also shows a labelled box with the client's number and name, passed to the
            // page as an extra table of contents.
            ContentWithTitles textFields = new()
            {
                Label1 = "Mandantennr: ",
                Value1 = number,
                Label2 = "Mandant:",
                Value2 = name
            };
            List<TableOfContents> tableOfContentsa = new List<TableOfContents>();
            tableOfContentsa.Add(textFields);

            return new RegisterPage()
            {
                Title = category,
                TableOfContents = tableOfContents,
                BarcodeValue = barcodeValue,
                TabText = tabText,
                Index = index,
                TabNumber = tabNumber,
                ExtraTablesOfContents = tableOfContentsa
            };
        }

        private List<RegisterPage> InitRegisterPages()
        {
            List<RegisterPage> registerPages = new List<RegisterPage>();
            // Cleared first so a repeated call does not keep a page from an earlier run.
            _indexPage = null;

            foreach (CsvMandant mandant in _mandants)
            {
                List<RegisterPage> tabsPerClient = new List<RegisterPage>();

                int i = 0;
                foreach (CSVStructure cSVStructure in CSVStructure.GetCSVMyTaxes())
                {
                    // The tab text is the 1-based position, so the third structure is labelled
                    // "3". Every tab passes 12 as its tab number.
                    RegisterPage registerPage = CreateRegisterPage(mandant.Number, mandant.Name, i, (i + 1).ToString(), 12, cSVStructure.Name);
                    tabsPerClient.Add(registerPage);
                    i++;
                }

                RegisterPage? tableOfContentsPage = CreateInhaltsverzeichnis(tabsPerClient, mandant.Number, mandant.Name);
                if (tableOfContentsPage is not null)
                {
                    tabsPerClient.Insert(0, tableOfContentsPage);
                    // The page list is empty only while the first client is handled (given at
                    // least one structure). Later clients' contents pages therefore stay in the
                    // main PDF.
                    if (registerPages.Count == 0)
                    {
                        _indexPage = tableOfContentsPage;
                    }
                }
                registerPages.AddRange(tabsPerClient);
            }

            return registerPages;
        }

        public override void CreateDatevRegister()
        {
            _log.Info($"CreateDatevRegisterPdfAsync()");
            List<RegisterPage> tabs = InitRegisterPages();
            string pdfFilename = CreatePdfFilename(StructureType.CsvToRegister, _saveDir);

            // remove inhaltsverzeichnis
            bool hasInhaltsverzeichnis = tabs.Count > 0 && ReferenceEquals(tabs[0], _indexPage);
            RegisterPage? inhaltsverzeichnis = hasInhaltsverzeichnis ? tabs[0] : null;
            if (hasInhaltsverzeichnis) tabs.RemoveAt(0);
            List<RegisterPage> inhaltsverzeichnisList = new() { inhaltsverzeichnis };

            string directory = Path.GetDirectoryName(pdfFilename);
            string filename = Path.GetFileName(pdfFilename);
            string indexFilename = Path.Combine(directory, "index_" + filename);

            // The index file sits beside the main file, for example index_mytaxes_<time>.pdf, and
            // is written first. Without a contents page only the main file is produced.
            if (hasInhaltsverzeichnis) CreatePdf(indexFilename, inhaltsverzeichnisList);
            CreatePdf(pdfFilename, tabs);
        }

        private string CreatePdfFilename(StructureType structureType, string dir)
        {
            string fileName = $"mytaxes_{DateTime.Now:yyyy-MM-dd_HH-mm-ss}.pdf";
            fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
            return Path.Combine(dir, fileName);
        }
    }
}
