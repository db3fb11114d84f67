/*
 * Builds register pages for a three-level DATEV selection tree of consultants, clients and
 * document types, one page per checked document type, each with a barcode built from DATEV numbers
 * read off the nodes. InitRegisterPages returns a flat list and stops at document types.
 * InitGroupedRegisterPages groups pages per client and also adds a page for each checked sub-type
 * below a checked document type, so the two methods can return different page counts. Both call
 * CreateRegisterPage, which uses GetToc and its per-instance cache keyed by node name. TOC entries
 * and hint text are read once in the constructor.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using System.Collections.Generic;
using System.Linq;
using Evdanor.ImageProcessing;
using System;
using Evdanor.ImageProcessing.Interfaces;

namespace Evdanor.RegisterCreator.Components
{
    public class DatevUoRegisterPdfGenerator : RegisterPdfGenerator, IDatevRegisterPdfGenerator
    {
        private readonly List<RegisterContent> _tocValues;
        private readonly string _hintText;
        /// <summary>
        /// Grows across calls and is never cleared. It holds only names whose TOC resolved to a
        /// ContentListTextBox.
        /// </summary>
        private readonly List<TocCache> _tocCache = new List<TocCache>();
        /// <summary>
        /// Both labels are read from the shared LanguageSource singleton at construction,
        /// independent of the languageSource argument.
        /// </summary>
        private readonly string _textClientNumber = LanguageSource.Instance["SBIC_PDF_ClientNumber"];
        private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];

        public DatevUoRegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator, IRegisterContentManager registerContentManager,
            ILanguageSource languageSource, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            _tocValues = _registerContentManager.GetToc(StructureType.DatevUo);
            _hintText = _registerContentManager.GetHintText();
        }

        /// <summary>
        /// Only three levels are walked, so sub-types produce no pages here. For example, a
        /// document type A with a checked sub-type A1 gives [A] here but [A, A1] from
        /// InitGroupedRegisterPages.
        /// </summary>
        public List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            _log.Info("InitRegisterPages()");
            List<RegisterPage> registerPages = new List<RegisterPage>();
            // A node is reached only if every ancestor is checked, so unchecking a consultant or a
            // client skips its whole subtree.
            foreach (StructureSelection consultantStructureSelection in structureSelection)
            {
                if (consultantStructureSelection.IsChecked)
                {
                    foreach (StructureSelection clientStructureSelection in consultantStructureSelection.Childs)
                    {
                        if (clientStructureSelection.IsChecked)
                        {
                            foreach (StructureSelection documentTypeStructureSelection in clientStructureSelection.Childs)
                            {
                                if (documentTypeStructureSelection.IsChecked)
                                {
                                    RegisterPage registerPage = CreateRegisterPage(consultantStructureSelection, clientStructureSelection, documentTypeStructureSelection, registerSettings, datevSettings);
                                    registerPages.Add(registerPage);
                                }
                            }
                        }
                    }
                }
            }

            return registerPages;
        }

        public List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            List<RegisterGroup> registerGroups = new();
            foreach (StructureSelection consultantStructureSelection in structureSelection)
            {
                if (consultantStructureSelection.IsChecked)
                {
                    foreach (StructureSelection clientStructureSelection in consultantStructureSelection.Childs)
                    {
                        if (clientStructureSelection.IsChecked)
                        {
                            // The group is created before its document types are examined, so a
                            // checked client with no checked document types still adds an empty
                            // group.
                            RegisterGroup registerGroup = new RegisterGroup
                            {
                                ClientName = clientStructureSelection.Name
                            };
                            foreach (StructureSelection documentTypeStructureSelection in clientStructureSelection.Childs)
                            {
                                if (documentTypeStructureSelection.IsChecked)
                                {
                                    RegisterPage registerPage = CreateRegisterPage(consultantStructureSelection, clientStructureSelection, documentTypeStructureSelection, registerSettings, datevSettings);
                                    registerGroup.RegisterPages.Add(registerPage);
                                    // Sub-types are visited only under a checked document type.
                                    // Each sub-type page follows its parent directly, giving the
                                    // order parent, its sub-types, next parent.
                                    foreach (StructureSelection documentSubTypeStructureSelection in documentTypeStructureSelection.Childs)
                                    {
                                        if (documentSubTypeStructureSelection.IsChecked)
                                        {
                                            // The sub-type node is passed in the document-type
                                            // slot, so its title, category, category id and TOC
                                            // lookup all come from the sub-type node itself.
                                            var subPage = CreateRegisterPage(consultantStructureSelection, clientStructureSelection, documentSubTypeStructureSelection, registerSettings, datevSettings);
                                            registerGroup.RegisterPages.Add(subPage);
                                        }
                                    }
                                }
                            }
                            registerGroups.Add(registerGroup);
                        }
                    }
                }
            }

            return registerGroups;
        }

        /// <summary>
        /// Builds one page. It collects barcode data from the consultant, client and document-type
        /// nodes, looks up the TOC by the document-type node's Name, and fills the client-number
        /// and client-name fields.
        /// </summary>
        private RegisterPage CreateRegisterPage(StructureSelection consultantStructureSelection, StructureSelection clientStructureSelection, StructureSelection documentTypeStructureSelection,
            RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            // All DATEV numbers are read from the client node, the consultant number from the consultant node.
            // Any value that is missing becomes null.
            string baseNumber = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevBaseNr)?.Value;
            string clientNumber = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevClientNr)?.Value;
            // The consultant number is the consultant node's RegisterPrefix value.
            string consultantNumber = consultantStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.RegisterPrefix)?.Value;
            string clientId = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.ClientId)?.Value;
            // Category and category id are the only values read from the document-type node.
            string category = documentTypeStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.Name)?.Value;
            string categoryId = documentTypeStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevCategoryId)?.Value;
            BarcodeInformation barcodeInformation = new BarcodeInformation
            {
                StructureType = StructureType.DatevUo,
                ConsultantNumber = consultantNumber,
                ClientNumber = clientNumber,
                BaseNumber = baseNumber,
                ClientId = clientId,
                Category = category,
                CategoryId = categoryId
            };
            // The two DatevSettings flags are passed through unchanged; the barcode generator
            // decides how they shape the barcode string.
            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, datevSettings.QrCodeWithFullClientInformation, datevSettings.QrCodeUseShortInformationVariants);
            var tocContent = GetToc(documentTypeStructureSelection.Name);
            // Stays empty when no TOC was found, so an unmatched name gives a page whose Text is
            // empty.
            string registerContent = string.Empty;
            if (tocContent is ContentListTextBox listTextBox)
            {
                registerContent = listTextBox.Text;
            }

            ContentWithTitles contentList = new ContentWithTitles
            {
                Label1 = _textClientNumber,
                Value1 = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevClientNr)?.Value,
                Label2 = _textClientName,
                Value2 = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.Name)?.Value,
                Text = registerContent,
            };
            // Only the name row is blanked; the client-number row and the barcode stay as built.
            if (registerSettings.HideClientNames)
            {
                contentList.Label2 = string.Empty;
                contentList.Value2 = string.Empty;
            }

            var registerPage = new RegisterPage
            {
                Title = documentTypeStructureSelection.Name,
                TableOfContents = contentList,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };
            return registerPage;
        }

        private TableOfContents GetToc(string registerName)
        {
            _log.Info($"GetToc( registerName: '{registerName}' )");
            // A cache hit returns the shared ContentListTextBox instance; a miss falls through to
            // the content manager lookup.
            var tocCache = _tocCache.FirstOrDefault(c => c.RegisterName == registerName);
            if (tocCache != null)
            {
                return tocCache.Toc;
            }

            TableOfContents registerContent = new TableOfContents();
            // When MatchRegisterName fails, or no TOC entry has the found name, an empty
            // TableOfContents is returned and not cached, so the lookup repeats for that name on
            // the next page.
            if (_registerContentManager.MatchRegisterName(registerName, out string foundRegisterName))
            {
                var toc = _tocValues.FirstOrDefault(f => f.RegisterName == foundRegisterName);
                if (toc != null)
                {
                    registerContent = new ContentListTextBox(toc.MarkupText, true);
                }
            }
            if (registerContent is ContentListTextBox listTextBox)
            {
                TocCache cache = new TocCache
                {
                    RegisterName = registerName,
                    Toc = listTextBox
                };
                _tocCache.Add(cache);
            }
            return registerContent;
        }
    }
}
