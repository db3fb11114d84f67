/*
 * Tests the filename generator, which is configured with a structure of elements, from stored JSON
 * or built in code, and then joins those elements for each document. The first test runs the
 * stored structures. The second builds a structure that reads values from a semicolon-separated
 * CSV. There the CSV is initialised and loaded, and the user's selected record is set on the input
 * element, before Generate is called.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Models;
using Evdanor.Logging;
using Evdanor.Models.Common.User;
using Xunit;

namespace Evdanor.Tests.Helper;

public class FilenameGeneratorTests
{
  [Fact]
  public void GeneratesNamesFromTheStoredStructures()
  {
    using var log = new Logger(Directory.CreateTempSubdirectory().FullName, "filename");
    var generator = new FilenameGenerator(log);
    var user = new User { ShortHand = "ab", Username = "Anna Berg" };

    generator.Configure(FilenameGenerator.DefaultStructure);
    // Numbers are padded to five digits, the user shorthand follows, and the extension is lowered,
    // so "PDF" becomes .pdf.
    Assert.Equal("00007_00042_ab.pdf", generator.Generate(user, 7, "Belege", 42, "PDF"));

    generator.Configure(FilenameGenerator.DefaultStructureSinglePages);
    Assert.Equal("00007_00042_00003_ab.pdf", generator.Generate(user, 7, "Belege", 42, "PDF", pageNumber: 3));
    // Without a page number the page slot stays empty, which leaves a double underscore.
    Assert.Equal("00007_00042__ab.pdf", generator.Generate(user, 7, "Belege", 42, "PDF"));

    generator.Configure(FilenameGenerator.CustomStructureClientNumberText);
    // The client number is inserted after the first number, and the free text is appended after
    // the shorthand.
    Assert.Equal("00007_10010_00042_ab_Rechnung.pdf", generator.Generate(user, 7, "Belege", 42, "pdf", clientNumber: "10010", text: "Rechnung"));

    // An unknown element id makes Configure throw instead of skipping the element.
    Assert.Throws<ArgumentOutOfRangeException>(() => generator.Configure("{\"FilenameElement\":[{\"Id\":\"Unknown\"}]}"));
  }

  [Fact]
  public void GeneratesNamesFromTheSelectedCsvRecord()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string csvFile = Path.Combine(directory, "mandanten.csv");
    // A header row plus two records, separated by semicolons.
    File.WriteAllText(csvFile, "Mandant;Name;Ort\n1001;Alpha;Berlin\n1002;Beta;Bonn\n");
    using var log = new Logger(directory, "csv");
    var generator = new FilenameGenerator(log);
    // InputCsv takes the user's value for column Mandant to pick a record, CsvColumn reads Name
    // from that record, and InputSelectCsv with "2,Ort" supplies the Ort value, Bonn for record
    // 1002.
    generator.Configure(new FilenameStructure
    {
      FilenameElement =
      [
        new FilenameElement { Id = "CsvFileName", Value = csvFile },
        new FilenameElement { Id = "InputCsv", Value = "Mandant" },
        new FilenameElement { Id = "CsvColumn", Value = "Name" },
        new FilenameElement { Id = "Glue", Value = "_" },
        new FilenameElement { Id = "InputSelectCsv", Value = "2,Ort" },
        new FilenameElement { Id = "ExtensionDot" },
        new FilenameElement { Id = "Extension" }
      ]
    });
    // The test initialises and loads the CSV explicitly before generating.
    var csv = (FilenameGeneratorCsv)generator.FileNameGeneratorCsv;
    csv.InitCsvFile(csvFile);
    csv.LoadCsvFileOnce();
    ((InputCsvElement)generator.FilenameElements[1]).UserSelectedValue = "1002";

    // Record 1002 gives Beta and Bonn. The shorthand, section and numbers passed have no element
    // in this structure, so they don't appear.
    Assert.Equal("Beta_Bonn.pdf", generator.Generate(new User(), 1, "Belege", 1, "pdf"));

    // Selecting a value that no record has leaves column lookups empty rather than throwing.
    csv.SetSelectedRecord("Mandant", "9999");
    Assert.Equal(string.Empty, csv.GetColumnValue("Name"));
    // Records can also be selected by zero-based index, and column 1 of record 0 is its Name.
    csv.SetSelectedRecord(0);
    Assert.Equal("Alpha", csv.GetColumnIndexValue(1));
    // The header is the first line split on semicolons.
    Assert.Equal(new[] { "Mandant", "Name", "Ort" }, csv.ReadCsvHeader(csvFile));
  }
}
