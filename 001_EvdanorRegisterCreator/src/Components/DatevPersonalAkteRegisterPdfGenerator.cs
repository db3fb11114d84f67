/*
 * Builds register pages for a personnel-file structure. Every checked client under a checked
 * consultant gets one page with a barcode, a table of contents and hint text.
 * InitGroupedRegisterPages walks the two-level selection tree and calls CreateRegisterPage once
 * per client, and InitRegisterPages flattens those groups into one list in the same order. Hint
 * text and the table-of-contents entries are read once in the constructor, so an existing instance
 * does not see later changes in the content manager. GetToc keeps a per-instance cache, keyed by
 * register name, that grows across calls.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using Evdanor.ImageProcessing;
using System;
using System.Collections.Generic;
using System.Linq;
using Evdanor.ImageProcessing.Interfaces;

namespace Evdanor.RegisterCreator.Components
{
    public class DatevPersonalAkteRegisterPdfGenerator : RegisterPdfGenerator, IDatevRegisterPdfGenerator
    {
        /// <summary>
        /// Holds the TOC entries for StructureType.DatevPersonalAkte, loaded once at construction;
        /// GetToc searches them by the matched register name.
        /// </summary>
        private readonly List<RegisterContent> _tocValues;
        private readonly string _hintText;
        /// <summary>
        /// Caches resolved tables of contents, keyed by the client name passed to GetToc. Only
        /// ContentListTextBox results are stored, and entries are never removed.
        /// </summary>
        private readonly List<TocCache> _tocCache = new List<TocCache>();
        /// <summary>
        /// Read once per instance from the shared LanguageSource singleton, not from the
        /// languageSource argument of the second constructor.
        /// </summary>
        private readonly string _textClientName = LanguageSource.Instance["SBIC_PDF_ClientName"];

        public DatevPersonalAkteRegisterPdfGenerator(ILogger logger, IRegisterContentManager registerContentManager, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
            : base(logger, registerContentManager, gdPictureActivation, version, includeLogo)
        {
            _hintText = _registerContentManager.GetHintText();
            _tocValues = _registerContentManager.GetToc(StructureType.DatevPersonalAkte);
        }

        public DatevPersonalAkteRegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, IRegisterBarcodeGenerator registerBarcodeGenerator, IRegisterContentManager registerContentManager,
            ILanguageSource languageSource, IGdPictureActivation gdPictureActivation, Version version, bool includeLogo) : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            _hintText = _registerContentManager.GetHintText();
            _tocValues = _registerContentManager.GetToc(StructureType.DatevPersonalAkte);
        }

        /// <summary>
        /// Pages come out client by client, in the order InitGroupedRegisterPages produced the
        /// groups.
        /// </summary>
        public List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            _log.Info("InitRegisterPages()");
            List<RegisterGroup> registerGroups = InitGroupedRegisterPages(structureSelection, registerSettings, datevSettings);
            List<RegisterPage> registerPages = new List<RegisterPage>();
            foreach (RegisterGroup registerGroup in registerGroups)
            {
                foreach (RegisterPage registerPage in registerGroup.RegisterPages)
                {
                    registerPages.Add(registerPage);
                }
            }

            return registerPages;
        }

        public List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            _log.Info("InitRegisterPages()");
            List<RegisterGroup> registerGroups = new();
            // A client is considered only when both it and its consultant are checked, so an
            // unchecked consultant hides all its clients whatever their own IsChecked flag. Each
            // such client yields a group holding exactly one page.
            foreach (StructureSelection consultantStructureSelection in structureSelection)
            {
                if (consultantStructureSelection.IsChecked)
                {
                    foreach (StructureSelection clientStructureSelection in consultantStructureSelection.Childs)
                    {
                        if (clientStructureSelection.IsChecked)
                        {
                            RegisterGroup registerGroup = new RegisterGroup
                            {
                                ClientName = clientStructureSelection.Name
                            };
                            var registerPage = CreateRegisterPage(consultantStructureSelection, clientStructureSelection, registerSettings);
                            registerGroup.RegisterPages.Add(registerPage);
                            registerGroups.Add(registerGroup);
                        }
                    }
                }
            }

            return registerGroups;
        }

        private RegisterPage CreateRegisterPage(StructureSelection consultantStructureSelection, StructureSelection clientStructureSelection, RegisterSettings registerSettings)
        {
            // Both lookups yield null when the node has no custom value of that type, and the
            // first match wins when there are duplicates.
            string consultantId = consultantStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.RegisterPrefix)?.Value;
            string baseId = clientStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.ClientId)?.Value;
            string registerName = clientStructureSelection.Name;
            BarcodeInformation barcodeInformation = new BarcodeInformation
            {
                StructureType = StructureType.DatevPersonalAkte,
                ClientNumber = baseId
            };
            // Only the client id goes into the barcode, and both generator flags are passed as
            // false.
            string barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, false, false);
            var tocContent = GetToc(registerName);
            // A name with no matching TOC comes back as a plain TableOfContents. Replacing it with
            // a new ContentListTextBox lets the cast below succeed for every client.
            if (tocContent is not ContentListTextBox)
            {
                tocContent = new ContentListTextBox();
            }

            _ = (ContentListTextBox)tocContent;
            ContentWithTitles contentList = new ContentWithTitles
            {
                Label1 = _textClientName,
                Value1 = consultantId,
                Text = ((ContentListTextBox)tocContent).Text,
            };
            // Only the label and value are blanked here. Text still carries the table of contents.
            if (registerSettings.HideClientNames)
            {
                contentList.Label1 = string.Empty;
                contentList.Value1 = string.Empty;
            }
            var registerPage = new RegisterPage
            {
                Title = registerName,
                TableOfContents = contentList,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };
            return registerPage;
        }

        private TableOfContents GetToc(string registerName)
        {
            _log.Info($"GetToc( registerName: '{registerName}' )");
            // A linear search; a hit returns the same ContentListTextBox instance handed out
            // earlier, so callers share it.
            var tocCache = _tocCache.FirstOrDefault(c => c.RegisterName == registerName);
            if (tocCache != null)
            {
                return tocCache.Toc;
            }

            TableOfContents registerContent = new TableOfContents();
            // MatchRegisterName maps the given name to a stored register name. If that fails, or
            // no entry carries the found name, an empty TableOfContents is returned.
            if (_registerContentManager.MatchRegisterName(registerName, out string foundRegisterName))
            {
                var toc = _tocValues.FirstOrDefault(f => f.RegisterName == foundRegisterName);
                if (toc != null)
                {
                    registerContent = new ContentListTextBox(toc.MarkupText, true);
                }
            }
            // Only successful lookups are cached, so a name without a TOC goes through
            // MatchRegisterName again on each call.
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
