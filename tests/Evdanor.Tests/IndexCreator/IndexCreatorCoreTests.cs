using Evdanor.ApiClient;
using Evdanor.Config.Configuration;
using Evdanor.Helper.Helpers;
using Evdanor.IndexCreator.Components;
using Evdanor.IndexCreator.Models;
using Evdanor.License;
using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Enums.IndexCreator;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.RegisterCreator.Models.Enums;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Evdanor.Tests.IndexCreator;

public class IndexCreatorCoreTests : IDisposable
{
  /// <summary>
  /// The logger writes into a fresh temp folder for each test instance and is released in Dispose.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "indexcreator");
  /// <summary>
  /// The saved structure file is written here and read back from here.
  /// </summary>
  readonly string _dir = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Builds a LicenseCheck over a licence with the given unlocked consultants and edition, and
  /// always asks about the same two fetched numbers, 4711 and 4712. The allowed numbers are
  /// returned and the refused ones come back through blocked.
  /// </summary>
  List<string> Allowed(List<string> licensed, LicenseEdition edition, out List<string> blocked) =>
    new LicenseCheck(_log, new IndexCreatorLicense { UnlockedDatevConsultants = licensed, LicenseEdition = edition })
      .CheckLicenseForFetchedConsultants(["4711", "4712"], out blocked);

  [Fact]
  public void LicenceFiltersFetchedConsultantsAndStaysInForceWithoutAKey()
  {
    // The "*" entry under Standard unlocks both fetched numbers and leaves nothing blocked.
    Assert.Equal(["4711", "4712"], Allowed(["*"], LicenseEdition.Standard, out var blocked));
    Assert.Empty(blocked);
    // Under Unlimited both numbers pass even though only 4711 is listed.
    Assert.Equal(["4711", "4712"], Allowed(["4711"], LicenseEdition.Unlimited, out blocked));
    // The listed " 4711 " still matches 4711 despite its spaces, so only 4712 ends up blocked.
    Assert.Equal(["4711"], Allowed([" 4711 "], LicenseEdition.Standard, out blocked));
    Assert.Equal(["4712"], blocked);
    // An empty unlocked list gives null rather than an empty list.
    Assert.Null(Allowed([], LicenseEdition.Standard, out blocked));

    // As 014 App starts it with the key from the settings: no key and a key that is no licence stay unlicensed.
    var service = new LicenseService(_log, new LicenseManager<IndexCreatorLicense>(_log));
    // Initialize comes before Load, with the same key in both calls.
    service.Initialize("");
    service.Load("");
    Assert.Equal((LicenseStatus.Inactive, LicenseType.None, false), (service.LicenseStatus, service.LicenseType, service.IsAgendaEnabled));
    Assert.Null(service.IndexCreatorLicense);
    // A non-empty key that cannot be decrypted gives Invalid rather than Inactive, and the reason
    // is recorded in LicenseErrors.
    service.Initialize("not a licence");
    service.Load("not a licence");
    Assert.Equal(LicenseStatus.Invalid, service.LicenseStatus);
    Assert.Contains("failed to decrypt licenseKey", service.LicenseErrors);
    Assert.Null(service.IndexCreatorLicense);
  }

  [Fact]
  public async Task UpdateCheckAgainstTheFeed()
  {
    string data = Directory.CreateTempSubdirectory().FullName;
    Directory.CreateDirectory(Path.Combine(data, "static", "updateCheck"));
    File.WriteAllText(Path.Combine(data, "static", "updateCheck", "versions.json"), """
      { "Applications": [ { "ApplicationName": "IndexCreator", "VersionInfos": [ { "Name": "IndexCreator 1.2", "Version": "1.2.0.0" } ] } ] }
      """);
    // The await using stops the server when the test ends.
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(data);
    // As 014 App builds it, pointed at the stand-in feed.
    var jsonHelper = new JsonHelper(_log);
    var feed = new EvdanorSupportVersions(_log, jsonHelper) { SupportBaseUrl = server.Urls.First(), ApiBaseUrl = server.Urls.First() };
    var updateCheck = new UpdateCheck(_log, feed, jsonHelper);
    var found = new List<bool>();
    // Records UpdateAvailable from each UpdateSearched event, in the order the checks run.
    updateCheck.UpdateSearched += (_, e) => found.Add(e.UpdateAvailable);

    updateCheck.CheckUpdate(new Version(1, 1, 0, 0));
    updateCheck.CheckUpdate(new Version(1, 2, 0, 0));

    Assert.Equal([true, false], found);
    // Once seen, the update stays known.
    Assert.True(updateCheck.UpdateAvailable);
    // VersionInfo still holds the feed entry found by the first check.
    Assert.Equal(new Version(1, 2, 0, 0), updateCheck.VersionInfo.Version);
  }

  [Fact]
  public void CachedStructureKeepsWhatTheNewElementsCompareMatchesOnAndTextFits()
  {
    // One consultant, one client and one document type: the smallest tree that has all three
    // levels.
    var structure = new DatevUoStructure
    {
      DatevUoConsultants = [new() { ConsultantNumber = "4711", DatevUoClients = [new() { ClientNumber = "10001", Name = "Muster GmbH", DatevUoDocumentTypes = [new() { Id = "1", Name = "Kasse" }] }] }]
    };
    var selection = new StructureConverter(_log).CreateStructureSelectionFromDatevUo(structure);

    // FetchStructureViewModel saves each fetch through StructureRepository (ConfigFile) and marks as new what the
    // cached tree lacks by InternalId at the consultant, client and document type levels.
    string file = Path.Combine(_dir, "DATEV.UO.xml");
    // Saving and then loading through a second ConfigFile instance shows that the values come from
    // the file, not from memory.
    new ConfigFile<SavedStructure>(_log, file).Save(new SavedStructure { StructureType = StructureType.DatevUo, FetchedAt = DateTime.Now, Structure = selection });
    var cached = new ConfigFile<SavedStructure>(_log, file).Load();
    Assert.Equal(StructureType.DatevUo, cached.StructureType);
    var client = cached.Structure[0].Childs[0];
    Assert.Equal(("4711", "10001", "Kasse"), (cached.Structure[0].InternalId, client.InternalId, client.Childs[0].InternalId));
    // The client's custom values are its name, its number, and consultant and client joined by a
    // hyphen.
    Assert.Equal(["Muster GmbH", "10001", "4711-10001"], client.CustomValues.Select(c => c.Value));
    Assert.Equal("DATEV Unternehmen online", Utils.GetDescription(StructureType.DatevUo));

    // With a largest size of 30 and a width of 100, the long label must shrink to a size from 1 to
    // 29 whose width is at most 100, while the short "Kasse" keeps the full 30.
    Utils.FitTextSize("Mandantendokumentenstapel unsortiert", 30, 100, out int size, out float width);
    Assert.InRange(size, 1, 29);
    Assert.True(width <= 100);
    Utils.FitTextSize("Kasse", 30, 100, out size, out _);
    Assert.Equal(30, size);
  }
}
