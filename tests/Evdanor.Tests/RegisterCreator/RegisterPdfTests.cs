/*
 * Each test builds one kind of structure (UO, MyTaxes, PersonalAkte, Agenda or DMS), converts and
 * ticks it with RegisterKit, then checks the titles and barcode values the init methods return. It
 * then reads back the text and Aztec code of the PDF that CreatePdf writes. All files of one test
 * go into a temp folder per instance. The TOC file is created there on the first TocManager call
 * and read again by later generators.
 */
using Evdanor.Helper.Wrapper;
using Evdanor.ImageProcessing;
using Evdanor.IndexCreator.Components;
using Evdanor.Logging;
using Evdanor.Models.Agenda;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevPersonnel;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.Translation;
using Xunit;
using static Evdanor.Tests.RegisterCreator.RegisterKit;

namespace Evdanor.Tests.RegisterCreator;

// Fetched structure -> 014 StructureConverter -> ticked selection -> generator, as CreatePdfViewModel calls it
// (single file: InitRegisterPages + CreatePdf; one file per client: InitGroupedRegisterPages + CreatePdf per group).
public class RegisterPdfTests : IDisposable
{
  /// <summary>
  /// Each test instance logs into its own temp folder.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "register");
  /// <summary>
  /// PDFs and the TOC file of one test share this folder.
  /// </summary>
  readonly string _dir = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Maps a short name to a PDF path inside the test folder.
  /// </summary>
  string Pdf(string name) => Path.Combine(_dir, name + ".pdf");

  /// <summary>
  /// Every call builds a new TocManager, which creates the TOC file only if it is not already in
  /// _dir. The logo is off unless asked for.
  /// </summary>
  DatevUoRegisterPdfGenerator UoGenerator(bool includeLogo = false) =>
    new(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), TocManager(_log, _dir), LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, includeLogo);

  /// <summary>
  /// One consultant with two clients, the first with two document types and the second with one,
  /// which gives three register pages in all.
  /// </summary>
  static DatevUoStructure Uo() => new()
  {
    DatevUoConsultants =
    [
      new DatevUoConsultant
      {
        // The consultant and client numbers are joined into every barcode value.
        ConsultantNumber = "4711",
        DatevUoClients =
        [
          new DatevUoClient { Id = "uo-1", ClientNumber = "10001", Name = "Muster GmbH", DatevUoDocumentTypes = [new() { Id = "1", Name = "Rechnungseingang" }, new() { Id = "3", Name = "Kasse" }] },
          new DatevUoClient { Id = "uo-2", ClientNumber = "10002", Name = "Beispiel KG", DatevUoDocumentTypes = [new() { Id = "1", Name = "Rechnungseingang" }] },
        ]
      }
    ]
  };

  [Fact]
  public void UnternehmenOnlineRegistersInOneFileAndOneFilePerClient()
  {
    // Every node is ticked, so all three document types become pages.
    var selection = Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevUo(Uo()), _log);
    var generator = UoGenerator();

    var pages = generator.InitRegisterPages(selection, new RegisterSettings(), new DatevSettings());
    // The value is "#duo#", consultant and client joined by a hyphen, then the document type id,
    // with one page per document type in tree order.
    Assert.Equal(["#duo#4711-10001#id:1#", "#duo#4711-10001#id:3#", "#duo#4711-10002#id:1#"], pages.Select(p => p.BarcodeValue));
    Assert.True(generator.CreatePdf(Pdf("uo"), pages));
    var texts = PageTexts(Pdf("uo"));
    // One PDF page for each register page.
    Assert.Equal(3, texts.Count);
    Assert.All(["Rechnungseingang", "10001", "Muster GmbH", "Bitte verwenden Sie beim Einsortieren"], t => Assert.Contains(t, texts[0]));
    Assert.Contains("Kasse", texts[1]);
    Assert.Contains("Beispiel KG", texts[2]);
    // Page numbers are 1-based, so page 3 is the second client's page, and its drawn code must
    // match the value computed for it.
    Assert.Equal("#duo#4711-10002#id:1#", Barcode(Pdf("uo"), 3));

    // HideClientNames removes the name from the page, but the group's ClientName still reads "Name
    // (number)".
    var groups = generator.InitGroupedRegisterPages(selection, new RegisterSettings { HideClientNames = true }, new DatevSettings());
    Assert.Equal(["Muster GmbH (10001)", "Beispiel KG (10002)"], groups.Select(g => g.ClientName));
    Assert.True(generator.CreatePdf(Pdf("uo-client1"), groups[0].RegisterPages));
    var client1 = PageTexts(Pdf("uo-client1"));
    // The first client's file has its two document type pages only.
    Assert.Equal(2, client1.Count);
    Assert.DoesNotContain("Muster GmbH", client1[0]);
    Assert.Contains("10001", client1[0]);
  }

  [Fact]
  public void MeineSteuernRegistersWithYearsCategoriesAndContentsPage()
  {
    // One client with tax year 2023, a category without subcategories and a category with one
    // subcategory.
    var structure = new DatevMyTaxesStructure
    {
      DatevMyTaxesConsultants =
      [
        new DatevMyTaxesConsultant
        {
          ConsultantNumber = "4711",
          DatevMyTaxesClients =
          [
            new DatevMyTaxesClient
            {
              ConsultantNumber = 4711, ClientNumber = 10001, BaseNumber = 0, Name = "Max Muster",
              TaxYears =
              [
                new DatevMyTaxesYear
                {
                  TaxYear = 2023,
                  Categories =
                  [
                    new DatevMyTaxesCategory { Id = "010", Name = "Hochgeladene Dokumente", SubCategories = [] },
                    new DatevMyTaxesCategory { Id = "070", Name = "Kinder", SubCategories = [new DatevMyTaxesSubCategory { Id = "k-1", Name = "Paul" }] },
                  ]
                }
              ]
            }
          ]
        }
      ]
    };
    var selection = Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevMyTaxes(structure), _log);
    var generator = new DatevMyTaxesRegisterPdfGenerator(_log, new FileWrapper(), LanguageSource.Instance, new RegisterBarcodeGenerator(_log), TocManager(_log, _dir), new GdPictureActivation(_log), AppVersion, false);
    // Ticking a fetched client loads its tax years (StructureSelectionViewModel) only when it carries this mark.
    Assert.Contains(selection[0].Childs[0].CustomValues, c => c.Type == CustomValueType.DatevMyTaxAddYear);

    // Yields four pages from two categories and one subcategory, with the contents page added in
    // front.
    var pages = generator.InitRegisterPages(selection, new RegisterSettings(), new DatevSettings());

    // Contents page first (it carries the unsorted page's barcode), uploaded documents moved last.
    Assert.Equal(["Inhaltsverzeichnis", "Kinder (070)", "Paul (k-1)", "Hochgeladene Dokumente (010)"], pages.Select(p => p.Title));
    // The value is "#dmt#", consultant, client and base number joined by hyphens, then the tax
    // year and the category or subcategory id. The contents page and the uploaded documents page
    // both end in 010.
    Assert.Equal(["#dmt#4711-10001-0#2023#010", "#dmt#4711-10001-0#2023#070", "#dmt#4711-10001-0#2023#k-1", "#dmt#4711-10001-0#2023#010"], pages.Select(p => p.BarcodeValue));
    Assert.True(generator.CreatePdf(Pdf("mytaxes"), pages));
    var texts = PageTexts(Pdf("mytaxes"));
    Assert.Equal(4, texts.Count);
    // The contents page numbers the categories "1." and "2.", puts "a)" before subcategories, and
    // shows the client's name, number and tax year.
    Assert.All(["1.", "Kinder (070)", "a)", "Paul (k-1)", "2.", "Max Muster", "10001", "Steuerjahr", "2023"], t => Assert.Contains(t, texts[0]));
    // This text is not in the structure, yet the category page carries it.
    Assert.Contains("Kinderbetreuungskosten", texts[1]);
    // Page 3 is the subcategory page, which holds the subcategory id.
    Assert.Equal("#dmt#4711-10001-0#2023#k-1", Barcode(Pdf("mytaxes"), 3));
  }

  [Fact]
  public void PersonalAkteRegisterPerClient()
  {
    // A single employer client, identified for barcodes by its ClientGuid.
    var personnels = new DatevPersonnels
    {
      DatevPersonnelList = [new DatevPersonnel { ConsulantNumber = "4711", Name = "Muster GmbH", ClientNumber = "10001", ClientGuid = "g-1" }]
    };
    var selection = Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevPersonalAkte(personnels), _log);
    var generator = new DatevPersonalAkteRegisterPdfGenerator(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), TocManager(_log, _dir), LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, false);

    // One client gives one group with one page.
    var group = Assert.Single(generator.InitGroupedRegisterPages(selection, new RegisterSettings(), new DatevSettings()));
    var page = Assert.Single(group.RegisterPages);
    // The title joins name and client number with " - ", and the barcode uses the ClientGuid
    // rather than the numbers.
    Assert.Equal(("Muster GmbH - 10001", "#personalakte#g-1"), (page.Title, page.BarcodeValue));
    Assert.True(generator.CreatePdf(Pdf("pa"), group.RegisterPages));
    Assert.All(["Muster GmbH - 10001", "4711"], t => Assert.Contains(t, PageTexts(Pdf("pa"))[0]));

    // A client whose name matches a configured register shows that register's contents.
    personnels.DatevPersonnelList = [new DatevPersonnel { ConsulantNumber = "4711", Name = "Versicherungen Muster AG", ClientNumber = "10002", ClientGuid = "g-2" }];
    // This time the pages come from InitRegisterPages instead of the grouped call.
    Assert.True(generator.CreatePdf(Pdf("pa2"), generator.InitRegisterPages(Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevPersonalAkte(personnels), _log), new RegisterSettings(), new DatevSettings())));
    Assert.Contains("Haftpflichtversicherungen", PageTexts(Pdf("pa2"))[0]);
  }

  [Fact]
  public void AgendaRegistersPerTarget()
  {
    // One office and one client with two targets, listed Kasse first.
    var agenda = new AgendaStructure
    {
      AgendaKanzleis =
      [
        new AgendaKanzlei
        {
          Name = "Kanzlei Nord",
          AgendaClients = [new AgendaClient { Name = "Muster GmbH", AgendaTargets = [new AgendaTarget { Id = "t-2", Name = "Kasse" }, new AgendaTarget { Id = "t-1", Name = "Belege" }] }]
        }
      ]
    };
    var selection = Ticked(new StructureConverter(_log).CreateStructureSelectionFromAgenda(agenda), _log);
    var generator = new AgendaRegisterPdfGenerator(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), TocManager(_log, _dir), LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, false);

    // The Agenda overload takes no DatevSettings.
    var pages = generator.InitRegisterPages(selection, new RegisterSettings());
    // The pages come out as Belege then Kasse, the reverse of the order given, with the barcode
    // built from the target id.
    Assert.Equal([("Belege", "#agenda#t-1"), ("Kasse", "#agenda#t-2")], pages.Select(p => (p.Title, p.BarcodeValue)));
    Assert.True(generator.CreatePdf(Pdf("agenda"), pages));
    var texts = PageTexts(Pdf("agenda"));
    Assert.Equal(2, texts.Count);
    Assert.All(["Belege", "Muster GmbH"], t => Assert.Contains(t, texts[0]));
  }

  [Fact]
  public void DmsRegistersPerFolderAndRegister()
  {
    // One client plus one domain holding one folder with one register.
    var dms = new DmsStructure
    {
      DmsClients = [new DmsClient { Id = "c-1", Name = "Muster GmbH" }],
      DmsDomains = [new DmsDomain { Id = 1, Name = "Mandanten", Folders = [new DmsDomainFolder { Id = 10, Name = "Steuern", Registers = [new DmsRegister(100, "Belege")] }] }]
    };
    var selection = Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevDms(dms), _log);
    var generator = new DatevDmsRegisterPdfGenerator(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), TocManager(_log, _dir), LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, false);

    // One group with two pages: the folder page and the register page.
    var group = Assert.Single(generator.InitGroupedRegisterPages(selection, new RegisterSettings(), new DatevSettings()));
    Assert.Equal("Muster GmbH", group.ClientName);
    Assert.Equal(2, group.RegisterPages.Count);
    // The single file is built from the ungrouped pages of the same selection.
    Assert.True(generator.CreatePdf(Pdf("dms"), generator.InitRegisterPages(selection, new RegisterSettings(), new DatevSettings())));
    // The folder page carries the client name, its register page the register name.
    var texts = PageTexts(Pdf("dms"));
    Assert.Contains("Muster GmbH", texts[0]);
    Assert.Contains("Belege", texts[1]);
  }

  [Fact]
  public void EmptySelectionAndClientWithoutFoldersEndInTheCodesOwnResult()
  {
    var converter = new StructureConverter(_log);
    // Nothing in this tree is ticked.
    var untouched = converter.CreateStructureSelectionFromDatevUo(Uo());
    var generator = UoGenerator();

    // CreatePdfViewModel adds no structure with nothing ticked ("keine Auswahl getroffen!").
    Assert.Equal(0, converter.CalculateCheckedRegisterElements(untouched));
    // With nothing ticked, no pages are produced.
    Assert.Empty(generator.InitRegisterPages(untouched, new RegisterSettings(), new DatevSettings()));

    // A ticked client whose folders are not ticked: its group has no pages, and saving its file fails.
    untouched[0].IsChecked = untouched[0].Childs[1].IsChecked = true;
    // Only the consultant and the second client are ticked, so a group is formed for that client
    // alone.
    var group = Assert.Single(generator.InitGroupedRegisterPages(untouched, new RegisterSettings(), new DatevSettings()));
    Assert.Equal(("Beispiel KG (10002)", 0), (group.ClientName, group.RegisterPages.Count));
    // CreatePdf refuses an empty page list and returns false, and its message is the
    // "GenericError" key rather than a composed text.
    Assert.False(generator.CreatePdf(Pdf("empty"), group.RegisterPages));
    Assert.Equal("GenericError", generator.ErrorMessage);
  }
}
