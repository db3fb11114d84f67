/*
 * Builds an ordered list of register pages for a DATEV DMS selection tree of client, domain,
 * folder and register nodes, descending only into checked nodes. Each checked folder yields a page
 * titled with the client name, followed directly by one page for each checked register under it.
 * InitGroupedRegisterPages reuses InitRegisterPages by passing it one client at a time. Every page
 * gets the hint text read once in the constructor, and a barcode value built from a
 * BarcodeInformation that holds only the DatevDms structure type plus the two QR-code flags from
 * DatevSettings.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using System;
using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Components
{
    public class DatevDmsRegisterPdfGenerator : RegisterPdfGenerator, IDatevRegisterPdfGenerator
    {
        /// <summary>
        /// Read once when the instance is created and shared by every page it builds.
        /// </summary>
        private readonly string _hintText;

        public DatevDmsRegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator,
            IRegisterContentManager registerContentManager, ILanguageSource languageSource, ImageProcessing.Interfaces.IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
            : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            // The base constructor has already run at this point, so the inherited content manager
            // field is available here.
            _hintText = _registerContentManager.GetHintText();
        }

        /// <summary>
        /// Pages come out depth-first: a client with folder F1 (registers R1, R2) and folder F2
        /// gives F1, R1, R2, F2. An unchecked node hides its whole subtree, including checked
        /// descendants. Empty or fully unchecked input gives an empty list.
        /// </summary>
        public List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            _logger.Info("InitRegisterPages()");

            var result = new List<RegisterPage>();

            foreach (var clientSelection in structureSelection)
            {
                if (clientSelection.IsChecked)
                {
                    foreach (var domainSelection in clientSelection.Childs)
                    {
                        if (domainSelection.IsChecked)
                        {
                            foreach (var folderSelection in domainSelection.Childs)
                            {
                                if (folderSelection.IsChecked)
                                {
                                    // The folder page is added before its registers so that they
                                    // follow it directly.
                                    var registerPage = CreateRegisterPage(clientSelection, domainSelection, folderSelection, registerSettings, datevSettings);
                                    result.Add(registerPage);

                                    foreach (var registerSelection in folderSelection.Childs)
                                    {
                                        if (registerSelection.IsChecked)
                                        {
                                            var registerPageChild = CreateRegisterPage(clientSelection, domainSelection, folderSelection, registerSelection, registerSettings, datevSettings);
                                            result.Add(registerPageChild);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// One group per checked client, named after the client, holding the pages
        /// InitRegisterPages builds for that client.
        /// </summary>
        public List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            var result = new List<RegisterGroup>();

            foreach (var clientSelection in structureSelection)
            {
                if (clientSelection.IsChecked)
                {
                    var registerGroup = new RegisterGroup
                    {
                        ClientName = clientSelection.Name
                    };
                    // Wrapping a single client in a new list limits InitRegisterPages to that
                    // client, so each group holds only its own client's pages. It also logs once
                    // per checked client.
                    registerGroup.RegisterPages.AddRange(InitRegisterPages(new List<StructureSelection> { clientSelection }, registerSettings, datevSettings));
                    result.Add(registerGroup);
                }
            }

            return result;
        }

        private RegisterPage CreateRegisterPage(
            StructureSelection clientSelection,
            StructureSelection domainSelection,
            StructureSelection folderSelection,
            RegisterSettings registerSettings,
            DatevSettings datevSettings)
        {
            var barcodeInformation = new BarcodeInformation
            {
                StructureType = StructureType.DatevDms
            };

            // Only the structure type and the two QR flags from DatevSettings reach the barcode
            // generator for this page.
            var barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, datevSettings.QrCodeWithFullClientInformation, datevSettings.QrCodeUseShortInformationVariants);

            // The folder page carries the client name as its title.
            var registerPage = new RegisterPage
            {
                Title = clientSelection.Name,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };

            return registerPage;
        }

        /// <summary>
        /// This overload takes the register selection as well and titles the page with the
        /// register name.
        /// </summary>
        private RegisterPage CreateRegisterPage(
            StructureSelection clientSelection,
            StructureSelection domainSelection,
            StructureSelection folderSelection,
            StructureSelection registerSelection,
            RegisterSettings registerSettings,
            DatevSettings datevSettings)
        {
            var barcodeInformation = new BarcodeInformation
            {
                StructureType = StructureType.DatevDms
            };

            var barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, datevSettings.QrCodeWithFullClientInformation, datevSettings.QrCodeUseShortInformationVariants);

            // Unlike the folder page, this page takes its title from the register node and not the
            // client. No client info or table of contents is attached.
            var registerPage = new RegisterPage
            {
                Title = registerSelection.Name,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };

            return registerPage;
        }
    }
}
