/*
 * Turns a checked DATEV MyTaxes selection tree into register pages, one RegisterGroup per checked
 * second-level node. Each page carries a barcode built from custom values on its ancestors, plus
 * client info and a table of contents looked up by register name. InitGroupedRegisterPages
 * collects the pages under each checked third-level node into a year group. It can move the
 * unsorted or uploaded documents page to the end, and can prepend a table of contents page that
 * may renumber the titles of the other pages. Then it joins the year groups into one group.
 * InitRegisterPages only flattens those groups, so both entry points give the same pages in the
 * same order. Table of contents lookups are cached per register name for the life of the instance.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Helpers;
using Evdanor.RegisterCreator.Interfaces;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evdanor.RegisterCreator.Components
{
    public class DatevMyTaxesRegisterPdfGenerator : RegisterPdfGenerator, IDatevRegisterPdfGenerator
    {
        /// <summary>
        /// TOC markup entries for the MyTaxes structure type, loaded once. GetToc picks from these
        /// by the matched register name.
        /// </summary>
        private readonly List<RegisterContent> _tocValues;
        /// <summary>
        /// Keyed by the name exactly as passed to GetToc. Only successful lookups are stored, so a
        /// name with no entry is looked up again on each call.
        /// </summary>
        private readonly List<TocCache> _tocCache = new List<TocCache>();
        private readonly string _hintText;

        /// <summary>
        /// Both constructors load the same TOC entries and hint text. They differ only in the
        /// dependencies handed to the base class.
        /// </summary>
        public DatevMyTaxesRegisterPdfGenerator(ILogger logger, IRegisterContentManager registerContentManager,
            ImageProcessing.Interfaces.IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
            : base(logger, registerContentManager, gdPictureActivation, version, includeLogo)
        {
            _tocValues = _registerContentManager.GetToc(StructureType.DatevMyTaxes);
            _hintText = _registerContentManager.GetHintText();
        }

        public DatevMyTaxesRegisterPdfGenerator(ILogger logger, IFileWrapper fileWrapper, ILanguageSource languageSource, IRegisterBarcodeGenerator registerBarcodeGenerator,
            IRegisterContentManager registerContentManager, ImageProcessing.Interfaces.IGdPictureActivation gdPictureActivation, Version version, bool includeLogo)
            : base(logger, fileWrapper, registerBarcodeGenerator, registerContentManager, languageSource, gdPictureActivation, version, includeLogo)
        {
            _tocValues = _registerContentManager.GetToc(StructureType.DatevMyTaxes);
            _hintText = _registerContentManager.GetHintText();
        }

        public List<RegisterPage> InitRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            _logger.Info("InitRegisterPages()");

            // The grouped result already holds TOC pages and enumerated titles, and flattening
            // keeps its order unchanged.
            var registerGroups = InitGroupedRegisterPages(structureSelection, registerSettings, datevSettings);
            var registerPages = new List<RegisterPage>();

            foreach (var group in registerGroups)
            {
                foreach (var page in group.RegisterPages)
                {
                    registerPages.Add(page);
                }
            }

            return registerPages;
        }

        public List<RegisterGroup> InitGroupedRegisterPages(List<StructureSelection> structureSelection, RegisterSettings registerSettings, DatevSettings datevSettings)
        {
            var result = new List<RegisterGroup>();

            foreach (var clientSelection in structureSelection)
            {
                if (clientSelection.IsChecked)
                {
                    // Each checked child of a client becomes its own RegisterGroup named after it,
                    // so a client with two checked children yields two groups.
                    foreach (var taxYearSelection in clientSelection.Childs)
                    {
                        if (taxYearSelection.IsChecked)
                        {
                            // A local holder for the year groups of this node. Only its flattened
                            // pages leave the method.
                            var registerGroupByClient = new RegisterGroupByClient() { ClientName = taxYearSelection.Name };

                            foreach (var categorySelection in taxYearSelection.Childs)
                            {
                                if (categorySelection.IsChecked)
                                {
                                    // TaxYear comes from the third-level node's DatevTaxYear
                                    // custom value and is null when that value is absent.
                                    var registerGroupByYear = new RegisterGroupByYear()
                                    {
                                        ClientName = taxYearSelection.Name,
                                        TaxYear = categorySelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevTaxYear)?.Value
                                    };

                                    foreach (var subCategorySelection in categorySelection.Childs)
                                    {
                                        if (subCategorySelection.IsChecked)
                                        {
                                            // Fourth-level pages are built as DatevCategory. Their
                                            // checked children are built as DatevSubCategory and
                                            // flagged IsChild, which drives the two-level
                                            // numbering in CreateInhaltsverzeichnis.
                                            var registerPage = CreateRegisterPage(StructureSelectionType.DatevCategory, taxYearSelection, subCategorySelection, registerSettings, datevSettings);
                                            registerGroupByYear.RegisterPages.Add(registerPage);

                                            foreach (var subCatFolderSelection in subCategorySelection.Childs)
                                            {
                                                if (subCatFolderSelection.IsChecked)
                                                {
                                                    var registerPageChild = CreateRegisterPage(StructureSelectionType.DatevSubCategory, taxYearSelection, subCatFolderSelection, registerSettings, datevSettings);
                                                    registerPageChild.IsChild = true;
                                                    registerGroupByYear.RegisterPages.Add(registerPageChild);
                                                }
                                            }
                                        }
                                    }

                                    // Done before the TOC is built, so the TOC lists and numbers
                                    // the moved page at its final position.
                                    if (datevSettings.MoveRegisterUnsortedDocumentsOnLastPosition)
                                    {
                                        MoveRegisterUnsortedDocumentsToLastPosition(registerGroupByYear.RegisterPages);
                                    }

                                    if (registerSettings.CreateTocOverview)
                                    {
                                        // Returns null when the group has no unsorted or uploaded
                                        // documents page. When a page is returned, inserting it at
                                        // index 0 after numbering keeps it out of its own listing.
                                        var tocPage = CreateInhaltsverzeichnis(registerGroupByYear.RegisterPages, registerSettings);

                                        if (tocPage != null)
                                        {
                                            registerGroupByYear.RegisterPages.Insert(0, tocPage);
                                        }
                                    }

                                    registerGroupByClient.RegisterGroupByYear.Add(registerGroupByYear);
                                }
                            }

                            // Year groups are joined in order, each led by its own TOC page when
                            // one was made.
                            var registerGroup = new RegisterGroup()
                            {
                                ClientName = taxYearSelection.Name
                            };

                            foreach (var registerGroupByYear in registerGroupByClient.RegisterGroupByYear)
                            {
                                foreach (var page in registerGroupByYear.RegisterPages)
                                {
                                    registerGroup.RegisterPages.Add(page);
                                }
                            }

                            result.Add(registerGroup);
                        }
                    }
                }
            }

            return result;
        }

        private RegisterPage CreateRegisterPage(
            StructureSelectionType structureSelectionType,
            StructureSelection taxYearStructureSelection,
            StructureSelection categoryStructureSelection,
            RegisterSettings registerSettings,
            DatevSettings datevSettings)
        {
            // The TOC is chosen by the page's own node name, whichever of the two levels it comes
            // from.
            var toc = GetToc(categoryStructureSelection.Name);
            // The consultant number comes from the node above the second-level node. Client
            // number, base number, name and id come from the second-level node itself. Any missing
            // value stays null.
            var consultantNumber = taxYearStructureSelection.Parent.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.RegisterPrefix)?.Value;
            var clientNumber = taxYearStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevClientNr)?.Value;
            var baseNumber = taxYearStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevBaseNr)?.Value;
            var clientName = taxYearStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.Name)?.Value;
            var clientId = taxYearStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.ClientId)?.Value;

            var folderId = categoryStructureSelection.InternalId;
            var category = string.Empty;
            var categoryId = string.Empty;
            var subCategory = string.Empty;
            var subCategoryId = string.Empty;
            var taxYear = string.Empty;

            // For a subcategory page the parent is the category and the grandparent carries the
            // tax year. When the grandparent has no DatevTaxYear value, its name is used instead.
            if (structureSelectionType == StructureSelectionType.DatevSubCategory)
            {
                category = categoryStructureSelection.Parent.Name;
                categoryId = categoryStructureSelection.Parent.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevCategoryId)?.Value;
                subCategory = categoryStructureSelection.Name;
                subCategoryId = categoryStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevSubCategoryId)?.Value;
                taxYear = categoryStructureSelection.Parent.Parent.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevTaxYear)?.Value;

                if (string.IsNullOrEmpty(taxYear))
                {
                    taxYear = categoryStructureSelection.Parent.Parent.Name;
                }
            }
            else if (structureSelectionType == StructureSelectionType.DatevCategory)
            {
                category = categoryStructureSelection.Name;
                categoryId = categoryStructureSelection.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevCategoryId)?.Value;
                taxYear = categoryStructureSelection.Parent.CustomValues.FirstOrDefault(f => f.Type == CustomValueType.DatevTaxYear)?.Value;

                if (string.IsNullOrEmpty(taxYear))
                {
                    taxYear = categoryStructureSelection.Parent.Name;
                }
            }

            var barcodeInformation = new BarcodeInformation
            {
                StructureType = StructureType.DatevMyTaxes,
                ConsultantNumber = consultantNumber,
                ClientNumber = clientNumber,
                BaseNumber = baseNumber,
                ClientId = clientId,
                Category = category,
                CategoryId = categoryId,
                FolderId = folderId,
                SubCategory = subCategory,
                SubCategoryId = subCategoryId,
                TaxYear = taxYear,
            };

            var barcodeValue = _registerBarcodeGenerator.GenerateBarcodeValue(barcodeInformation, datevSettings.QrCodeWithFullClientInformation, datevSettings.QrCodeUseShortInformationVariants);
            // The labels come from the language source. Position None keeps the info off the page
            // unless the setting below changes it.
            var clientInfo = new ClientInfo()
            {
                Position = PagePosition.None,
                ClientNameLabel = _languageSource["SBIC_PDF_ClientName"], // Mandant
                ClientName = clientName,
                ClientNumberLabel = _languageSource["SBIC_PDF_ClientNumber"], // Mandanten-Nr
                ClientNumber = clientNumber,
                TaxYear = taxYear
            };

            if (registerSettings.ClientInfosOnEveryPage)
            {
                clientInfo.Position = PagePosition.BottomRight;
            }

            // Only the name and its label are blanked. The client number and tax year stay
            // visible.
            if (registerSettings.HideClientNames)
            {
                clientInfo.ClientNameLabel = string.Empty;
                clientInfo.ClientName = string.Empty;
            }

            var registerPage = new RegisterPage
            {
                Title = categoryStructureSelection.Name,
                ClientInfo = clientInfo,
                TableOfContents = toc,
                BarcodeValue = barcodeValue,
                HintText = _hintText
            };

            return registerPage;
        }

        /// <summary>
        /// Returns the cached box when there is one. Otherwise the content manager maps the name to
        /// a known register name, and the first TOC entry with that name is used. With no match an
        /// empty TableOfContents is returned and is not cached.
        /// </summary>
        private TableOfContents GetToc(string registerName)
        {
            _logger.Info($"GetToc( registerName: '{registerName}' )");

            // search toc in cache
            var cacheValue = _tocCache.FirstOrDefault(c => c.RegisterName == registerName);
            if (cacheValue != null)
            {
                return cacheValue.Toc;
            }

            var toc = new TableOfContents();

            if (_registerContentManager.MatchRegisterName(registerName, out string? foundRegisterName))
            {
                var value = _tocValues.FirstOrDefault(f => f.RegisterName == foundRegisterName);

                if (value != null)
                {
                    toc = new ContentListTextBox(value.MarkupText, true);
                }
            }

            // Only content-list boxes are cached, which keeps failed lookups out of the cache.
            if (toc is ContentListTextBox toc2)
            {
                var item = new TocCache
                {
                    RegisterName = registerName,
                    Toc = toc2
                };

                _tocCache.Add(item);
            }

            return toc;
        }

        /// <summary>
        /// Only the first matching page is moved, to the end. The other pages keep their order, and
        /// nothing changes when no page matches.
        /// </summary>
        private void MoveRegisterUnsortedDocumentsToLastPosition(List<RegisterPage> registerPages)
        {
            var pageToMove = GetLastRegisterDocuments(registerPages);

            if (pageToMove != null && registerPages.Remove(pageToMove))
            {
                registerPages.Add(pageToMove);
            }
        }

        /// <summary>
        /// Numbering is zero-based. For pages P1, C1, C2, P2 (C being children), the default mode
        /// gives P1 parent 0, C1 child 0, C2 child 1, and P2 parent 1, which resets the child
        /// counter. With continuous numbering all four get parent-style values 0 to 3 at indent
        /// level 1, and IsChild is ignored.
        /// </summary>
        private RegisterPage CreateInhaltsverzeichnis(List<RegisterPage> registerPages, RegisterSettings registerSettings)
        {
            RegisterPage resultPage = null;
            var toc = new TextBoxContent();
            int parenEnumeration = 0;
            int childEnumeration = 0;
            int totalEnumeration = 0;
            bool continuousNumbering = registerSettings.TocContinuousNumbering;
            bool showOnPages = registerSettings.ShowEnumerationOnPages;

            foreach (var registerPage in registerPages)
            {
                if (continuousNumbering)
                {
                    var tocEnumeration = TocEnumerationHelper.FormatEnumeration(registerSettings.TocParentEnumerationStyle, totalEnumeration, registerSettings.TocParentEnumerationSuffix);

                    AddTocLine(toc, registerPage, tocEnumeration, 1, showOnPages);

                    totalEnumeration++;
                }
                else if (registerPage.IsChild)
                {
                    // The parent counter is already past the last parent page, so minus one refers
                    // to that parent. A child listed before any parent passes -1.
                    var tocEnumeration = showOnPages
                        ? TocEnumerationHelper.FormatPagePrefix(
                            registerSettings.TocParentEnumerationStyle,
                            parenEnumeration - 1,
                            registerSettings.TocParentEnumerationSuffix,
                            registerSettings.TocChildEnumerationStyle,
                            childEnumeration,
                            registerSettings.TocChildEnumerationSuffix,
                            true)
                        : TocEnumerationHelper.FormatEnumeration(registerSettings.TocChildEnumerationStyle, childEnumeration, registerSettings.TocChildEnumerationSuffix);

                    AddTocLine(toc, registerPage, tocEnumeration, 2, showOnPages);

                    childEnumeration++;
                }
                else
                {
                    var tocEnumeration = TocEnumerationHelper.FormatEnumeration(registerSettings.TocParentEnumerationStyle, parenEnumeration, registerSettings.TocParentEnumerationSuffix);
                    AddTocLine(toc, registerPage, tocEnumeration, 1, showOnPages);
                    parenEnumeration++;

                    childEnumeration = 0; // reset child enumeration counter
                }
            }

            // The TOC page copies the barcode and client data of the unsorted or uploaded
            // documents page and always sits at BottomRight. With no such page, null is returned,
            // but the titles may already have been prefixed by AddTocLine.
            var lastRegisterDocuments = GetLastRegisterDocuments(registerPages);

            if (lastRegisterDocuments != null)
            {
                var barcodeValue = lastRegisterDocuments.BarcodeValue;
                var clientInfo = new ClientInfo()
                {
                    Position = PagePosition.BottomRight,
                    ClientNameLabel = _languageSource["SBIC_PDF_ClientName"], // Mandant
                    ClientName = lastRegisterDocuments.ClientInfo.ClientName,
                    ClientNumberLabel = _languageSource["SBIC_PDF_ClientNumber"], // Mandanten-Nr
                    ClientNumber = lastRegisterDocuments.ClientInfo.ClientNumber,
                    TaxYear = lastRegisterDocuments.ClientInfo.TaxYear
                };

                resultPage = new RegisterPage()
                {
                    Title = _languageSource["SBIC_PDF_Inhaltsverzeichnis"],
                    ClientInfo = clientInfo,
                    TableOfContents = toc,
                    BarcodeValue = barcodeValue,
                    HintText = _hintText
                };
            }

            return resultPage;
        }

        /// <summary>
        /// The TOC line uses the title before any prefix. With showOnPages the page's own title is
        /// then changed in place, so tocValue "A" and title "Belege" become "A Belege".
        /// </summary>
        private static void AddTocLine(TextBoxContent toc, RegisterPage registerPage, string tocValue, int indentLevel, bool showOnPages)
        {
            toc.Lines.Add(new TextBoxLine
            {
                Text = registerPage.Title,
                FontSize = 16,
                IsListItem = false,
                TocEnumerationValue = tocValue,
                TocEnumerationIndentLevel = indentLevel
            });

            if (showOnPages)
            {
                registerPage.Title = $"{tocValue} {registerPage.Title}";
            }
        }

        /// <summary>
        /// Matching is a lower-cased substring test in list order. "unsortiert" is tried first,
        /// then "hochgeladene", and null means neither appears. Enumeration prefixes added in front
        /// of a title do not stop the match.
        /// </summary>
        private RegisterPage? GetLastRegisterDocuments(IEnumerable<RegisterPage> registerPages)
        {
            // "Mandantendokumentenstapel unsortiert" OR "Hochgeladene Dokumente"
            var lastRegisterDocuments = registerPages.FirstOrDefault(r => r.Title.ToLower().Contains("unsortiert"));

            if (lastRegisterDocuments == null)
            {
                lastRegisterDocuments = registerPages.FirstOrDefault(r => r.Title.ToLower().Contains("hochgeladene"));
            }

            return lastRegisterDocuments;
        }
    }

    /// <summary>
    /// Pairs the register name as requested with the content box it resolved to.
    /// </summary>
    public class TocCache
    {
        public string RegisterName { get; set; }

        public ContentListTextBox Toc { get; set; }
    }
}
