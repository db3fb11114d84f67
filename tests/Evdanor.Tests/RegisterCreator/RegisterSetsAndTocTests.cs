/*
 * Integration tests that run the CSV-driven register generators and check the PDFs they write,
 * page by page, through the text each page holds, then exercise the table-of-contents file,
 * enumeration formatting and logo drawing. Each CSV generator is built by a factory that takes an
 * output folder. Run gives that factory a fresh temp folder, calls CreateDatevRegister and returns
 * whatever files appear, so the tests can tell outputs apart by count and order. Both tests share
 * one logger, one contents manager source folder and the fixed layout from Layout, and the logger
 * is released in Dispose.
 */
using Evdanor.Helper.Wrapper;
using Evdanor.ImageProcessing;
using Evdanor.IndexCreator.Components;
using Evdanor.Logging;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Abstract;
using Evdanor.RegisterCreator.Components;
using Evdanor.RegisterCreator.Helpers;
using Evdanor.RegisterCreator.Models;
using Evdanor.RegisterCreator.Models.Enums;
using Evdanor.RegisterCreator.Models.Settings;
using Evdanor.RegisterCreator.Models.Settings.CSVToRegisterSetting;
using Evdanor.Translation;
using SkiaSharp;
using Xunit;
using static Evdanor.Tests.RegisterCreator.RegisterKit;

namespace Evdanor.Tests.RegisterCreator;

public class RegisterSetsAndTocTests : IDisposable
{
  /// <summary>
  /// The logger writes into its own temp subdirectory, so its files never land in _dir, where the
  /// tests look up generated files by exact name.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "registersets");
  readonly string _dir = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Fills every text and tab position for the 12, 24 and 36 layouts with fixed values, so every
  /// generator gets a complete layout. The checks below read texts and compare tab positions, never
  /// exact coordinates.
  /// </summary>
  static T Layout<T>() where T : CSVToRegisterSetting, new() => new()
  {
    Index12TextSize = 12, Index12Top = 60, Index12Left = 60, Index24TextSize = 12, Index24Top = 60, Index24Left = 60,
    Index36TextSize = 12, Index36Top = 60, Index36Left = 60, IndexTextSize = 12, IndexTop = 60, IndexLeft = 60,
    Tab12YStart = 20, Tab12Offset = 18, Tab24YStart = 20, Tab24Offset = 9, Tab36YStart = 20, Tab36Offset = 6, TabXStart = 210, TabRotation = 90
  };

  // Each set writes its own time-stamped file into the folder it is given.
  string[] Run(Func<string, CsvToRegisterPdfGenerator> create)
  {
    // A new empty folder per run, so Assert.Single and the file count see only this generator's
    // output.
    string dir = Directory.CreateTempSubdirectory().FullName;
    create(dir).CreateDatevRegister();
    // Sorting by name makes the order stable; the Meine Steuern check relies on the index file
    // coming first.
    return Directory.GetFiles(dir).OrderBy(f => f).ToArray();
  }

  [Fact]
  public void CsvRegisterSetsAndTheDemoRegister()
  {
    List<CsvMandant> mandants = [new() { Number = "10001", Name = "Muster GmbH" }, new() { Number = "10002", Name = "Beispiel KG" }];
    var toc = TocManager(_log, _dir);
    var activation = new GdPictureActivation(_log);

    foreach (var create in new Func<string, CsvToRegisterPdfGenerator>[]
    {
      d => new JahresAbschluss12CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), mandants, d, toc, activation, AppVersion, false),
      d => new JahresAbschluss24CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), mandants, d, toc, activation, AppVersion, false),
      d => new JahresAbschluss36CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), mandants, d, toc, activation, AppVersion, false),
    })
    {
      // One tab per client; the first tab of a set lists the clients.
      var texts = PageTexts(Assert.Single(Run(create)));
      // Two clients give two pages here, and page 0 is the first tab.
      Assert.Equal(2, texts.Count);
      Assert.All(["Muster GmbH", "10001 - Muster GmbH", "10002 - Beispiel KG"], t => Assert.Contains(t, texts[0]));
      Assert.Contains("Beispiel KG", texts[1]);
    }

    // A later set's first sheet lists only that set's clients; in the 24 and 36 layouts tab 13 sits below tab 1.
    foreach (int size in new[] { 12, 24, 36 })
    {
      // One client more than the set size, so a second set must start at page index size. For size
      // 12 that is 13 clients numbered 10001 to 10013, and page 12 must show "10013 - Mandant 13"
      // but no 10001.
      List<CsvMandant> many = [.. Enumerable.Range(1, size + 1).Select(i => new CsvMandant { Number = $"{10000 + i}", Name = $"Mandant {i}" })];
      string pdf = Assert.Single(Run(d => size switch
      {
        12 => new JahresAbschluss12CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), many, d, toc, activation, AppVersion, false),
        24 => new JahresAbschluss24CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), many, d, toc, activation, AppVersion, false),
        _ => new JahresAbschluss36CSVToRegisterPdfGenerator(_log, Layout<JahresAbschlussCsvToRegisterSetting>(), many, d, toc, activation, AppVersion, false),
      }));
      string sheet = PageTexts(pdf)[size];
      Assert.Contains($"{10001 + size} - Mandant {size + 1}", sheet);
      Assert.DoesNotContain("10001", sheet);
      // Tabs 1 and 13 only get compared for 24 and 36; in the 12 layout tab 13 opens a new set.
      if (size > 12) Assert.NotEqual(TabY(pdf, 1), TabY(pdf, 13));
    }

    // Meine Steuern: the contents page goes into its own index file, the twelve category tabs per client into the other.
    var myTaxes = Run(d => new MyTaxesCSVToRegisterPdfGenerator(_log, Layout<MyTaxesCsvToRegisterSetting>(), mandants, d, toc, activation, AppVersion, false));
    Assert.Equal(2, myTaxes.Length);
    // The index file's name is the tab file's name with "index_" in front, which is also why it
    // sorts first.
    Assert.Equal("index_" + Path.GetFileName(myTaxes[1]), Path.GetFileName(myTaxes[0]));
    var index = PageTexts(myTaxes[0]);
    Assert.All(["Inhaltsverzeichnis", "Arbeitnehmer", "Muster GmbH"], t => Assert.Contains(t, Assert.Single(index)));
    var tabs = PageTexts(myTaxes[1]);
    Assert.Equal(12 + 13, tabs.Count);
    Assert.All(["Arbeitnehmer", "10001", "Muster GmbH"], t => Assert.Contains(t, tabs[0]));

    var uo = PageTexts(Assert.Single(Run(d => new UOCSVToRegisterPdfGenerator(_log, Layout<UoCsvToRegisterSetting>(), mandants, d, toc, activation, AppVersion, false))));
    // Five pages per client for two clients, so uo[9] is the second client's last page.
    Assert.Equal(2 * 5, uo.Count);
    Assert.All(["Rechnungseingang", "10001", "Muster GmbH"], t => Assert.Contains(t, uo[0]));
    Assert.Contains("Personalakte", uo[9]);

    // The output name is built from the structure type, the number, the year and the name, and the
    // next line reads that exact path from _dir.
    new DemoRegisterGenerator(_log, activation, AppVersion, false, _dir).CreateDemoRegister(StructureType.DatevMyTaxes, "4711-10001", "Muster", 2024);
    var demo = PageTexts(Path.Combine(_dir, "DEMO - DatevMyTaxes - 4711-10001 - 2024 - Muster.pdf"));
    Assert.Equal(12 + 3, demo.Count);
    Assert.All(["Kind Jürgen", "Muster", "10001"], t => Assert.Contains(t, demo[6]));
  }

  [Fact]
  public void TocFileContentsNumberingAndLogo()
  {
    string file = Path.Combine(_dir, "texts.xml");
    // A default file is written first and then read back, so the counts below come from the
    // defaults and not from a hand-made file.
    Assert.True(RegisterContentManager.CreateDefaultTocFile(_log, file));
    Assert.Contains("keine spitzen Klammern", File.ReadAllText(file));
    var manager = new RegisterContentManager(_log);
    Assert.True(manager.ReadTocFile(file));
    Assert.Equal(6, manager.GetToc(StructureType.DatevUo).Count);
    var myTaxes = manager.GetToc(StructureType.DatevMyTaxes);
    Assert.Equal(12, myTaxes.Count);
    // A display name with a code in parentheses maps to its key, which has no spaces and no code.
    Assert.True(manager.MatchRegisterName("Außergewöhnliche Belastungen (030)", out string found));
    Assert.Equal("AußergewöhnlicheBelastungen", found);
    // The CSV structure type has no contents entries at all.
    Assert.Empty(manager.GetToc(StructureType.CsvToRegister));

    // Indexes are zero-based: Numeric 0 gives "1."; Alphabetic 1 gives "b)"; Alphabetic 26 runs
    // past z to "aa"; AlphabeticUpper 27 gives "AB.".
    Assert.Equal(["1.", "b)", "aa", "AB."], new[]
    {
      TocEnumerationHelper.FormatEnumeration(TocEnumerationStyle.Numeric, 0, TocEnumerationSuffix.Dot),
      TocEnumerationHelper.FormatEnumeration(TocEnumerationStyle.Alphabetic, 1, TocEnumerationSuffix.Parenthesis),
      TocEnumerationHelper.FormatEnumeration(TocEnumerationStyle.Alphabetic, 26, TocEnumerationSuffix.None),
      TocEnumerationHelper.FormatEnumeration(TocEnumerationStyle.AlphabeticUpper, 27, TocEnumerationSuffix.Dot),
    });
    // Parent index 1 as a number and child index 0 as a letter give "2" and "a", joined by a dot;
    // the suffixes passed in do not appear in this result.
    Assert.Equal("2.a", TocEnumerationHelper.FormatPagePrefix(TocEnumerationStyle.Numeric, 1, TocEnumerationSuffix.Dot, TocEnumerationStyle.Alphabetic, 0, TocEnumerationSuffix.Parenthesis, true));

    // Continuous numbering and numbers on the pages, as the register settings offer them.
    var settings = new RegisterSettings { TocContinuousNumbering = true, ShowEnumerationOnPages = true, TocParentEnumerationStyle = TocEnumerationStyle.AlphabeticUpper };
    var structure = new Evdanor.Models.Datev.DatevMyTaxes.DatevMyTaxesStructure
    {
      DatevMyTaxesConsultants = [new() { ConsultantNumber = "4711", DatevMyTaxesClients = [new() { ConsultantNumber = 4711, ClientNumber = 1, Name = "A",
        TaxYears = [new() { TaxYear = 2024, Categories = [new() { Id = "010", Name = "Hochgeladene Dokumente", SubCategories = [new() { Id = "x", Name = "Belege" }] }] }] }] }]
    };
    var generator = new DatevMyTaxesRegisterPdfGenerator(_log, new FileWrapper(), LanguageSource.Instance, new RegisterBarcodeGenerator(_log), manager, new GdPictureActivation(_log), AppVersion, false);
    var pages = generator.InitRegisterPages(Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevMyTaxes(structure), _log), settings, new DatevSettings());
    // The subcategory "Belege" comes before its category, and every title carries its id in
    // parentheses after the enumeration.
    Assert.Equal(["Inhaltsverzeichnis", "A. Belege (x)", "B. Hochgeladene Dokumente (010)"], pages.Select(p => p.Title));

    // The logo is drawn on every page when it is switched on and the file exists.
    string logo = Path.Combine(_dir, "logo.jpg");
    // A real JPEG is written, because the logo is only drawn when the file exists.
    using (var bitmap = new SKBitmap(300, 100))
    {
      bitmap.Erase(SKColors.SteelBlue);
      using var stream = File.Create(logo);
      bitmap.Encode(stream, SKEncodedImageFormat.Jpeg, 90);
    }
    var uo = new DatevUoStructure { DatevUoConsultants = [new() { ConsultantNumber = "4711", DatevUoClients = [new() { ClientNumber = "1", Name = "A", DatevUoDocumentTypes = [new() { Id = "1", Name = "Kasse" }] }] }] };
    // The pages are built once and reused in both runs, so only the includeLogo flag differs
    // between the two PDFs.
    var uoPages = new DatevUoRegisterPdfGenerator(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), manager, LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, false)
      .InitRegisterPages(Ticked(new StructureConverter(_log).CreateStructureSelectionFromDatevUo(uo), _log), new RegisterSettings(), new DatevSettings());
    foreach (bool includeLogo in new[] { true, false })
    {
      var uoGenerator = new DatevUoRegisterPdfGenerator(_log, new FileWrapper(), new RegisterBarcodeGenerator(_log), manager, LanguageSource.Instance, new GdPictureActivation(_log), AppVersion, includeLogo) { LogoFile = logo };
      string pdf = Path.Combine(_dir, $"logo-{includeLogo}.pdf");
      Assert.True(uoGenerator.CreatePdf(pdf, uoPages));
      // One image on the checked page when the logo is on, none when it is off.
      Assert.Equal(includeLogo ? 1 : 0, ImageCount(pdf, 1));
    }
  }
}
