/*
 * Writes a demo register PDF for one client and tax year. CreateDemoRegister builds the file name,
 * asks CreateRegisterPages for pages and hands them to the PDF generator created in the
 * constructor. Only StructureType.DatevMyTaxes yields pages: one per TOC entry from the content
 * manager, plus a hardcoded child page directly after the entries named "Kinder", "Vermietungen"
 * and "WeitereEinnahmen". Each page gets a barcode built from parts of the dash-separated client
 * id and a folder id derived from register ids.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using System.Collections.Generic;
using System.IO;
using Evdanor.ImageProcessing;
using System;
using Evdanor.ImageProcessing.Interfaces;

namespace Evdanor.RegisterCreator.Components
{
    public class DemoRegisterGenerator
    {
        private readonly ILogger _log;
        /// <summary>
        /// Set once in the constructor and used by CreateDemoRegister to write the file.
        /// </summary>
        private IDatevRegisterPdfGenerator? _datevRegisterPdfGenerator = null;
        private IRegisterBarcodeGenerator _registerBarcodeGenerator;
        private IRegisterContentManager _registerContentManager;
        private string _pdfStorageLocation;

        public DemoRegisterGenerator(ILogger logger, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo, string pdfStorageLocation)
        {
            // A null logger throws at once, before any other component is built.
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _registerBarcodeGenerator = new RegisterBarcodeGenerator(_log);
            _registerContentManager = new RegisterContentManager(_log);
            // The same content manager instance is shared with the PDF generator created below and
            // with the later TOC and hint-text reads.
            _registerContentManager.ResetToc();
            _pdfStorageLocation = pdfStorageLocation;
            _datevRegisterPdfGenerator = new DatevMyTaxesRegisterPdfGenerator(_log, _registerContentManager, gdPictureActivation, version, includeLogo);
        }

        public void CreateDemoRegister(StructureType structureType, string clientId, string clientName, int taxYear)
        {
            // Path.Combine joins with the platform separator. For example, DatevMyTaxes, client id
            // "1000-20", tax year 5 and name "Muster" give the file name "DEMO - DatevMyTaxes -
            // 1000-20 - 5 - Muster.pdf", with the enum member name embedded.
            string pdfFileName = Path.Combine(_pdfStorageLocation, $"DEMO - {structureType} - {clientId} - {taxYear} - {clientName}.pdf");
            var registerPages = CreateRegisterPages(structureType, clientId, clientName, taxYear);
            _datevRegisterPdfGenerator.CreatePdf(pdfFileName, registerPages);
        }

        private List<RegisterPage>? CreateRegisterPages(StructureType structureType, string clientId, string clientName, int taxYear)
        {
            // DatevUo, DatevDms, Agenda and any other value return null; only DatevMyTaxes builds
            // pages.
            switch (structureType)
            {
                case StructureType.DatevUo:
                    return null;
                case StructureType.DatevMyTaxes:
                    return CreateRegisterPagesMyTaxes(clientId, clientName, taxYear);
                case StructureType.DatevDms:
                    return null;
                case StructureType.Agenda:
                    return null;
            }
            return null;
        }

        private List<RegisterPage> CreateRegisterPagesMyTaxes(string clientId, string clientName, int taxYear)
        {
            List<RegisterPage> registerPages = new List<RegisterPage>();
            List<RegisterContent> registerContents = _registerContentManager.GetToc(StructureType.DatevMyTaxes);
            string hintText = _registerContentManager.GetHintText();
            // These four flags are fixed locals, so every demo page uses the category-id folder
            // form and every matching entry gets its child page.
            bool useManual2023 = true;
            bool fullClientInformation = true;
            bool useCategoryId = true;
            bool createChildDemoPage = true;
            foreach (RegisterContent registerContent in registerContents)
            {
                // With useCategoryId true, an entry with RegisterId 10 gets the folder id "id:10".
                string folderId = CreateFolderId(registerContent, useCategoryId);
                RegisterPage registerPage = CreateRegisterPage(clientId, clientName, taxYear, registerContent, folderId, useManual2023, fullClientInformation, hintText);
                registerPages.Add(registerPage);
                // Add child registers for demo purpose only
                if (createChildDemoPage)
                {
                    // Each child page is inserted immediately after its parent entry, so the page
                    // order mirrors the TOC with the three extra pages interleaved.
                    if (registerContent.RegisterName == "Kinder")
                    {
                        RegisterContent childRegisterContent = new RegisterContent
                        {
                            RegisterId = "987654321",
                            RegisterName = "Jürgen",
                            DisplayRegisterName = "Kind Jürgen",
                            MarkupText = "- Dokumente von 'Jürgen': Zeugnisse und Verweise"
                        };
                        // The parent category id and name are passed as literals; with
                        // useCategoryId true this yields "id:070#id:987654321".
                        string childFolderId = CreateFolderIdForSubFolder(childRegisterContent, "070", "Kinder", useCategoryId);
                        RegisterPage childRegisterPage = CreateRegisterPage(clientId, clientName, taxYear, childRegisterContent, childFolderId, useManual2023, fullClientInformation, hintText);
                        registerPages.Add(childRegisterPage);
                    }
                    else if (registerContent.RegisterName == "Vermietungen")
                    {
                        RegisterContent childRegisterContent = new RegisterContent
                        {
                            RegisterId = "88880000",
                            RegisterName = "Musterweg 0",
                            DisplayRegisterName = "Vermietungen Musterweg 0",
                            MarkupText = "- Mietverträge, Kündigungen, Handwerker, Schwarzarbeit"
                        };
                        string childFolderId = CreateFolderIdForSubFolder(childRegisterContent, "100", "Vermietungen", useCategoryId);
                        RegisterPage childRegisterPage = CreateRegisterPage(clientId, clientName, taxYear, childRegisterContent, childFolderId, useManual2023, fullClientInformation, hintText);
                        registerPages.Add(childRegisterPage);
                    }
                    else if (registerContent.RegisterName == "WeitereEinnahmen")
                    {
                        RegisterContent childRegisterContent = new RegisterContent
                        {
                            RegisterId = "10009876",
                            RegisterName = "Flaschensammeln",
                            DisplayRegisterName = "Flaschensammeln",
                            MarkupText = "Einkünfte aus Flaschen sammeln"
                        };
                        string childFolderId = CreateFolderIdForSubFolder(childRegisterContent, "120", "WeitereEinnahmen", useCategoryId);
                        RegisterPage childRegisterPage = CreateRegisterPage(clientId, clientName, taxYear, childRegisterContent, childFolderId, useManual2023, fullClientInformation, hintText);
                        registerPages.Add(childRegisterPage);
                    }
                }
            }
            return registerPages;
        }

        /// <summary>
        /// Builds one MyTaxes page. The entry's markup text goes into a centered markdown text box,
        /// and the client info goes into the bottom-right corner.
        /// </summary>
        private RegisterPage CreateRegisterPage(string clientId, string clientName, int taxYear, RegisterContent registerContent, string folderId, bool fullClientInformation, bool shortVariant, string hintText)
        {
            string registerLabel = registerContent.DisplayRegisterName;

            // Splits into at most three parts, so "1000-20-7" gives "1000", "20" and "7". clientId
            // must contain at least one '-', or clientIdItems[1] below throws
            // IndexOutOfRangeException; a null clientId throws NullReferenceException here.
            string[] clientIdItems = clientId.Split('-', 3);
            BarcodeInformation barcodeInformation = new BarcodeInformation
            {
                ConsultantNumber = clientIdItems[0],
                ClientNumber = clientIdItems[0],
                BaseNumber = clientIdItems[0],
                ClientId = clientId,
                Category = string.Empty,
                CategoryId = string.Empty,
                SubCategory = string.Empty,
                SubCategoryId = string.Empty,
                FolderId = folderId,
                StructureType = StructureType.DatevMyTaxes,
                TaxYear = taxYear.ToString()
            };
            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, fullClientInformation, shortVariant);
            ContentListTextBox contentList = new ContentListTextBox
            {
                Text = registerContent.MarkupText,
                IsMarkDown = true,
                Position = PagePosition.CenterCenter
            };
            var registerPage = new RegisterPage(
                registerLabel,
                barcodeValue,
                new ClientInfo(clientName, clientName, clientIdItems[1], clientIdItems[1], PagePosition.BottomRight),
                contentList,
                hintText);
            return registerPage;
        }

        /// <summary>
        /// Without category ids the folder id is the register name; with them it is "id:" plus
        /// RegisterId.
        /// </summary>
        private string CreateFolderId(RegisterContent registerContent, bool useCategoryId)
        {
            string folderId;

            folderId = registerContent.RegisterName;
            if (useCategoryId)
            {
                folderId = "id:" + registerContent.RegisterId;
            }

            return folderId;
        }

        private string CreateFolderIdForSubFolder(RegisterContent registerContent, string parentCategoryId, string parentCategoryName, bool useCategoryId)
        {
            string folderId;

            // Without category ids, parent "Kinder" and a child named X give "Kinder#X". With
            // them, the two ids are joined the same way, each prefixed by "id:".
            folderId = parentCategoryName + "#" + registerContent.RegisterName;
            if (useCategoryId)
            {
                folderId = $"id:{parentCategoryId}#id:{registerContent.RegisterId}";
            }

            return folderId;
        }
    }
}
