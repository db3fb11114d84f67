/*
 * Builds agenda register pages from a three-level selection tree of consultants, clients and
 * document types, either as a flat list or grouped per client. For each checked document type
 * under a checked client and a checked consultant, CreateRegisterPage turns agenda custom values
 * into a barcode, fetches the table of contents through GetToc and assembles a RegisterPage. Hint
 * text and the agenda TOC list are loaded once in the constructor. GetToc keeps a per-instance
 * cache of text box TOCs keyed by document type name, so a repeated name gets the same cached
 * object back.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using System;
using Evdanor.Logging.Interfaces;
using Evdanor.RegisterCreator.Helpers;
using Evdanor.RegisterCreator.Models.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Evdanor.RegisterCreator.Components
{
    public class AgendaRegisterPdfGenerator : RegisterPdfGenerator
    {
        /// <summary>
        /// Agenda TOC entries fetched once in the constructor; GetToc searches them by the matched
        /// register name.
        /// </summary>
        private readonly List<RegisterContent> _tocValues;
        /// <summary>
        /// Hint text shared by every page this instance creates.
        /// </summary>
        private readonly string _hintText;
        /// <summary>
        /// Cache keyed by the register name as passed to GetToc. It only grows, and only
        /// ContentListTextBox results are added to it.
        /// </summary>
        private readonly List<TocCache> _tocCache = new List<TocCache>();

        /// <summary>
        /// Label for the client line. It is read from the shared LanguageSource.Instance when the
        /// object is created, not from the languageSource constructor argument.
        /// </summary>
        private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];


        /// <summary>
        /// The base constructor runs first and supplies _registerContentManager. Both lookups then
        /// run once here, so every page built later uses the same hint text and TOC list.
        /// </summary>
        public AgendaRegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator, IRegisterContentManager registerContentManager, ILanguageSource languageSource, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            _hintText = _registerContentManager.GetHintText();
            _tocValues = _registerContentManager.GetToc(StructureType.Agenda);
        }

        /// <summary>
        /// Produces one RegisterGroup per checked client whose consultant is also checked; a
        /// checked item under an unchecked parent is skipped. A checked client with no checked
        /// document types still yields a group, with no pages. Example: a checked consultant with
        /// client A (two checked types) and client B (none) gives group A with two pages and group
        /// B with zero.
        /// </summary>
        public List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings)
        {
            List<RegisterGroup> registerGroups = new List<RegisterGroup>();

            foreach (var consultant in structureSelection)
            {
                if (consultant.IsChecked)
                {
                    foreach (var client in consultant.Childs)
                    {
                        if (client.IsChecked)
                        {
                            RegisterGroup group = new RegisterGroup()
                            {
                                ClientName = client.Name,
                            };

                            foreach (var documentType in client.Childs)
                            {
                                if (documentType.IsChecked)
                                {
                                    RegisterPage page = CreateRegisterPage(consultant, client, documentType, registerSettings);

                                    group.RegisterPages.Add(page);
                                }
                            }

                            registerGroups.Add(group);
                        }
                    }
                }
            }

            return registerGroups;
        }

        /// <summary>
        /// Walks the tree the same way as InitGroupedRegisterPages but returns the pages flat, in
        /// consultant, client, document type order. Clients that contribute no page leave no trace
        /// in the result.
        /// </summary>
        public List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings)
        {
            List<RegisterPage> registerPages = new List<RegisterPage>();

            foreach (var consultant in structureSelection)
            {
                if (consultant.IsChecked)
                {
                    foreach (var client in consultant.Childs)
                    {
                        if (client.IsChecked)
                        {
                            foreach (var documentType in client.Childs)
                            {
                                if (documentType.IsChecked)
                                {
                                    RegisterPage page = CreateRegisterPage(consultant, client, documentType, registerSettings);

                                    registerPages.Add(page);
                                }
                            }
                        }
                    }
                }
            }

            return registerPages;
        }

        /// <summary>
        /// Builds one page. Agenda custom values feed the barcode, the document type name selects
        /// the TOC and becomes the title, and the client name line can be blanked by the settings.
        /// </summary>
        private RegisterPage CreateRegisterPage(StructureSelection consultantStructureSelection, StructureSelection clientStructureSelection, StructureSelection documentTypeStructureSelection, RegisterSettings registerSettings)
        {
            // Each lookup yields null when CustomValues is null or has no entry of that type, and
            // that null goes into the barcode information.
            string consultantNumber = consultantStructureSelection.CustomValues?.FirstOrDefault(f => f.Type == Models.Enums.CustomValueType.AgendaConsulantName)?.Value;
            string clientNumber = clientStructureSelection.CustomValues?.FirstOrDefault(f => f.Type == Models.Enums.CustomValueType.AgendaClientName)?.Value;
            string categoryId = documentTypeStructureSelection.CustomValues?.FirstOrDefault(f => f.Type == Models.Enums.CustomValueType.AgendaTargetId)?.Value;

            BarcodeInformation barcodeInformation = new BarcodeInformation()
            {
                StructureType = StructureType.Agenda,
                ConsultantNumber = consultantNumber,
                ClientNumber = clientNumber,
                CategoryId = categoryId
            };

            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, false, false);

            // GetToc returns a plain TableOfContents when no TOC text is found. The check below
            // swaps that for an empty ContentListTextBox so the cast cannot fail.
            TableOfContents toc = GetToc(documentTypeStructureSelection.Name);

            if (!(toc is ContentListTextBox))
            {
                toc = new ContentListTextBox();
            }

            ContentListTextBox textbox = (ContentListTextBox)toc;

            ContentWithTitles contentWithTitles = new ContentWithTitles()
            {
                Label1 = _textClientName,
                Value1 = clientStructureSelection.CustomValues?.FirstOrDefault(f => f.Type == Models.Enums.CustomValueType.AgendaClientName)?.Value,

                Text = textbox.Text
            };

            // Hidden client names become empty strings rather than null, for both the label and
            // the value.
            if (registerSettings.HideClientNames)
            {
                contentWithTitles.Label1 = string.Empty;
                contentWithTitles.Value1 = string.Empty;
            }

            RegisterPage page = new RegisterPage()
            {
                Title = documentTypeStructureSelection.Name,
                TableOfContents = contentWithTitles,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };

            return page;
        }

        /// <summary>
        /// Resolves a TOC for a document type name. It checks the cache first; otherwise
        /// MatchRegisterName maps the name and the mapped name is looked up in _tocValues. Only
        /// found TOCs are cached, so a name with no TOC repeats the match on every call.
        /// </summary>
        private TableOfContents GetToc(string registerName)
        {
            // Logged on every call, including cache hits.
            _logger.Info($"GetToc( registerName: '{registerName}' )");

            // The key is the name as passed in, not the matched name, so two names that match the
            // same register get separate cache entries.
            TocCache cache = _tocCache.FirstOrDefault(c => c.RegisterName == registerName);

            if(cache != null)
            {
                return cache.Toc;
            }

            TableOfContents toc = new TableOfContents();

            if (_registerContentManager.MatchRegisterName(registerName, out string foundRegisterName))
            {
                // Exact comparison against the matched name. No entry leaves toc as the empty
                // TableOfContents.
                RegisterContent registerContent = _tocValues.FirstOrDefault(f => f.RegisterName == foundRegisterName);

                if (registerContent != null)
                {
                    toc = new ContentListTextBox(registerContent.MarkupText, true);
                }
            }

            // Only a found TOC is a ContentListTextBox at this point, so hits are stored and
            // misses are not.
            if(toc is ContentListTextBox contentListTextBox)
            {
                TocCache newCache = new TocCache()
                {
                    RegisterName = registerName,
                    Toc = contentListTextBox
                };

                _tocCache.Add(newCache);
            }

            return toc;
        }
    }
}
