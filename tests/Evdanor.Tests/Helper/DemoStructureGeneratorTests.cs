/*
 * Runs one demo structure generator with small settings for each of its three kinds, UO, MyTaxes
 * and DMS, and checks the counts, numbering and naming of what comes back.
 */
using Evdanor.Helper.Components.StructureGenerator;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using Evdanor.Models.Components;
using Xunit;

namespace Evdanor.Tests.Helper;

public class DemoStructureGeneratorTests
{
  [Fact]
  public void GeneratesTheDemoUoMyTaxesAndDmsStructures()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using var log = new Logger(directory, "demo");
    IDemoStructureGenerator generator = new DemoStructureGenerator(log);

    // With ClientNumbers ["", "1001"], the first client still comes out as 1001, and its id joins
    // consultant and client number with a hyphen.
    var uo = generator.Generate(new DatevUoDemoStructureSettings
    {
      CountConsultants = 1, CountClients = 2, ConsultantNumbers = ["1234567"], ClientNumbers = ["", "1001"], CountDocumentTypes = 7
    });
    var consultant = Assert.Single(uo.DatevUoConsultants);
    Assert.Equal("1234567", consultant.ConsultantNumber);
    Assert.Equal(2, consultant.DatevUoClients.Count);
    var client = consultant.DatevUoClients[0];
    Assert.Equal("1001", client.ClientNumber);
    Assert.Equal("1234567-1001", client.Id);
    Assert.Equal(7, client.DatevUoDocumentTypes.Count);
    // Seven document types repeat the base names with a " 2" suffix, which indexes 5 and 6 already
    // carry.
    Assert.Equal("DATEV Reisekosten-Belege 2", client.DatevUoDocumentTypes[5].Name);
    Assert.Equal("Rechnungseingang 2", client.DatevUoDocumentTypes[6].Name);
    // A document type id is the MD5 of consultant number, client number and type name joined by
    // underscores.
    Assert.Equal(new HashHelper(log).Md5("1234567_1001_Rechnungseingang"), client.DatevUoDocumentTypes[0].Id);

    // No consultant numbers are given, yet two consultants come out, and the client number string
    // "42" becomes the int 42.
    var myTaxes = generator.Generate(new DatevMyTaxDemoStructureSettings { CountConsultants = 2, CountClients = 1, ClientNumbers = ["42"] });
    Assert.Equal(2, myTaxes.DatevMyTaxesConsultants.Count);
    var myTaxesClient = Assert.Single(myTaxes.DatevMyTaxesConsultants[1].DatevMyTaxesClients);
    Assert.Equal(42, myTaxesClient.ClientNumber);
    Assert.Equal(6, myTaxesClient.TaxYears.Count);
    // The last tax year is next year by the clock, so this assertion follows the current date.
    Assert.Equal(DateTime.Now.Year + 1, myTaxesClient.TaxYears.Last().TaxYear);
    Assert.Equal("010", myTaxesClient.TaxYears[0].Categories[0].MetadataKey);
    Assert.Equal(12, myTaxesClient.TaxYears[0].Categories.Count);

    // Years keep the order given. With 1 as the second argument, the second year's categories have
    // no sub-categories.
    var years = generator.GenerateYearsAndCategories([2023, 2024], 1);
    Assert.Equal(new[] { 2023, 2024 }, years.Select(y => y.TaxYear));
    Assert.All(years[1].Categories, c => Assert.Empty(c.SubCategories));

    // With IsEnabled set, the DMS structure has one user, two clients and three domains.
    var dms = generator.Generate(new DatevDmsDemoStructureSettings { IsEnabled = true });
    Assert.Single(dms.DatevUsers);
    Assert.Equal(2, dms.DmsClients.Count);
    Assert.Equal(3, dms.DmsDomains.Count);
  }
}
