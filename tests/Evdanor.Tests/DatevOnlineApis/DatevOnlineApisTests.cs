using System.Diagnostics;
using Evdanor.Datev.OnlineAPIs.ApiRequests;
using Evdanor.Datev.OnlineAPIs.Components;
using Evdanor.Datev.OnlineAPIs.Models.Exceptions;
using Evdanor.Datev.OnlineAPIs.Models.Public.MasterDataMasterClients;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using Evdanor.Helper.Helpers;
using Evdanor.Logging;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevUo;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Xunit;
using OnlineApis = Evdanor.Datev.OnlineAPIs.DatevOnlineApis;

namespace Evdanor.Tests.DatevOnlineApis;

// ApiRequestBase.DatevApiHostUrl and the call limiter's counters are static: these tests run one after the other.
[Collection("DatevOnlineApis")]
public class DatevOnlineApisTests : IDisposable
{
  /// <summary>
  /// xUnit creates a new instance for each test, so every test gets its own temp log folder and its
  /// own _data root.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "datevonline");
  readonly string _data = Directory.CreateTempSubdirectory().FullName;

  /// <summary>
  /// Disposing the logger at the end of each test releases its log file.
  /// </summary>
  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Writes a canned answer at a path relative to _data. The folders are created first so nested
  /// API paths such as clients/uo-1/document-types.json can be written in one call.
  /// </summary>
  void Write(string path, string json)
  {
    string file = Path.Combine(_data, path);
    Directory.CreateDirectory(Path.GetDirectoryName(file));
    File.WriteAllText(file, json);
  }

  // The stand-in keeps the subdomain as the first path segment; the token is what DATEV sign-in would hand over.
  async Task<(WebApplication, OnlineApis)> StartAsync()
  {
    Write("_auth.json", """{ "bearer": "token-1" }""");
    WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);
    // Overwritten on every start, so no earlier test's port carries over to this one.
    ApiRequestBase.DatevApiHostUrl = server.Urls.First() + "/{SUBDOMAIN}";
    // As 014 App builds it.
    var restSharp = new RestSharpHelper(_log) { Timeout = TimeSpan.FromSeconds(30) };
    // The caller owns the returned server and disposes it with await using.
    return (server, new OnlineApis(_log, restSharp));
  }

  /// <summary>
  /// Token provider handed to every API call. It is passed as a delegate, not a string, so the API
  /// fetches the bearer itself.
  /// </summary>
  static Task<string> Token() => Task.FromResult("token-1");

  [Fact]
  public async Task UnternehmenOnlineStructureHasClientsWithTheirDocumentTypes()
  {
    // Two clients under different consultant numbers give two consultants with one client each.
    Write("accounting-documents/platform/v2/clients.json", """
      [ { "id": "uo-1", "name": "Muster GmbH", "client_number": 10001, "consultant_number": 4711 },
        { "id": "uo-2", "name": "Beispiel KG", "client_number": 10002, "consultant_number": 4712 } ]
      """);
    Write("accounting-documents/platform/v2/clients/uo-1/document-types.json", """
      [ { "name": "Rechnungseingang", "category": "invoices_received", "debit_credit_identifier": "credit" } ]
      """);
    // An empty array must give an empty document-type list, not an error.
    Write("accounting-documents/platform/v2/clients/uo-2/document-types.json", "[]");
    var (server, api) = await StartAsync();
    await using var _ = server;

    DatevUoStructure structure = await api.GetDatevUoStructureAsync(Token);

    // Consultant numbers come out as strings, although consultant_number is numeric in the JSON.
    Assert.Equal(["4711", "4712"], structure.DatevUoConsultants.Select(c => c.ConsultantNumber));
    DatevUoClient client = Assert.Single(structure.DatevUoConsultants[0].DatevUoClients);
    Assert.Equal(("uo-1", "Muster GmbH", "10001"), (client.Id, client.Name, client.ClientNumber));
    DatevUoDocumentType type = Assert.Single(client.DatevUoDocumentTypes);
    Assert.Equal(("Rechnungseingang", "invoices_received", "credit"), (type.Name, type.Category, type.DebitCreditIdentifier));
    Assert.Empty(structure.DatevUoConsultants[1].DatevUoClients[0].DatevUoDocumentTypes);

    Write("accounting-documents/platform/v2/clients.json", "[]");
    await Assert.ThrowsAsync<DatevEmptyClientsListException>(() => api.GetDatevUoStructureAsync(Token));
  }

  [Fact]
  public async Task MeineSteuernStructureTaxYearsAndFolders()
  {
    // client_id is split on hyphens: "4711-10002-1" is grouped under consultant 4711 and gives
    // ClientNumber 10002 and BaseNumber 1.
    Write("mytax-income-tax-documents/platform/v1/clients.json", """
      [ { "client_id": "4711-10001-0", "client_name": "Max Muster" },
        { "client_id": "4711-10002-1", "client_name": "Erika Muster" },
        { "client_id": "4712-20001-0", "client_name": "Hans Beispiel" } ]
      """);
    // The structure call succeeds even though only this client has tax years and folders on disk.
    Write("mytax-income-tax-documents/platform/v1/clients/4711-10001-0/tax-years.json", """{ "tax_years": [2023], "addable_tax_years": [2024] }""");
    Write("mytax-income-tax-documents/platform/v1/clients/4711-10001-0/tax-years/2024/folders.json", """
      { "id": "y-2024", "name": "2024", "sub_folders": [ { "id": "c-1", "name": "Einkünfte", "sub_folders": [ { "id": "s-1", "name": "Lohn" } ] } ] }
      """);
    var (server, api) = await StartAsync();
    await using var _ = server;

    DatevMyTaxesStructure structure = await api.GetDatevMeineSteuernStructureAsync(Token);
    Assert.Equal(["4711", "4712"], structure.DatevMyTaxesConsultants.Select(c => c.ConsultantNumber));
    // Index 1 is the second client under consultant 4711, kept in the order of the list.
    DatevMyTaxesClient client = structure.DatevMyTaxesConsultants[0].DatevMyTaxesClients[1];
    Assert.Equal(("4711-10002-1", "Erika Muster", 10002, 1), (client.Id, client.Name, client.ClientNumber, client.BaseNumber));

    ApiMyTaxesYears years = await api.GetDatevMyTaxesYearAsync(Token, "4711-10001-0");
    Assert.Equal([2023], years.AvailableYears);
    Assert.Equal([2024], years.AddableYears);

    // The stand-in stores the added year; the next list shows it.
    Assert.True(await api.PostDatevMyTaxesYearAsync(Token, "4711-10001-0", "2024"));
    years = await api.GetDatevMyTaxesYearAsync(Token, "4711-10001-0");
    Assert.Equal([2023, 2024], years.AvailableYears);
    Assert.Empty(years.AddableYears);
    string posted = File.ReadAllText(Path.Combine(_data, "_posted", "mytax-income-tax-documents", "platform", "v1", "clients", "4711-10001-0", "tax-years", "1.json"));
    Assert.Equal(2024, System.Text.Json.JsonDocument.Parse(posted).RootElement.GetProperty("tax_year").GetInt32());

    // Folders form a tree of year folder, then category folders, then their sub-folders.
    ApiMyTaxClientTaxYearFolder folder = await api.GetDatevMyTaxesYearFoldersAsync(Token, "4711-10001-0", 2024);
    Assert.Equal("y-2024", folder.Id);
    ApiMyTaxClientTaxYearFolder category = Assert.Single(folder.SubFolders);
    Assert.Equal(("Einkünfte", "Lohn"), (category.Name, Assert.Single(category.SubFolders).Name));
  }

  [Fact]
  public async Task PersonnelClientsAndAWrongToken()
  {
    // This API wraps its list in a clients object, not a bare array.
    Write("hr-documents/platform/v1/clients.json", """
      { "clients": [ { "client_guid": "g-1", "client_number": 10001, "consultant_number": 4711, "name": "Muster GmbH" } ] }
      """);
    var (server, api) = await StartAsync();
    await using var _ = server;

    var personnel = await api.GetDatevPersonnelClientsAsync(Token);
    var client = Assert.Single(personnel.Clients);
    Assert.Equal(("g-1", 10001, "Muster GmbH"), (client.ClientGUID, client.ClientNumber, client.Name));

    // 401: no clients, no structure.
    Assert.Null(await api.GetDatevPersonnelClientsAsync(() => Task.FromResult("expired")));
    // With a rejected token the structure is empty rather than an exception.
    Assert.Empty((await api.GetDatevUoStructureAsync(() => Task.FromResult("expired"))).DatevUoConsultants);
  }

  [Fact]
  public async Task UnternehmenOnlineErrorsWithAJsonBody()
  {
    // DATEV sends 401 and 404 with a JSON object body; the stand-in sends none.
    WebApplication server = WebApplication.Create();
    // Port 0 lets the operating system choose a free port.
    server.Urls.Add("http://127.0.0.1:0");
    server.Run(c =>
    {
      // Only the client list path ends with /clients, so document-type requests fall through to
      // 404.
      bool list = c.Request.Path.Value!.EndsWith("/clients");
      // A wrong bearer gets 401 on every path. With the right one, the list gets 200 and
      // everything else gets 404.
      c.Response.StatusCode = c.Request.Headers.Authorization != "Bearer token-1" ? 401 : list ? 200 : 404;
      // Error bodies are JSON objects where the client expects an array.
      return c.Response.WriteAsync(c.Response.StatusCode == 200
        ? """[ { "id": "uo-1", "name": "Muster GmbH", "client_number": 10001, "consultant_number": 4711 } ]"""
        : """{ "error": "not_found", "error_description": "Not found" }""");
    });
    await server.StartAsync();
    await using var _ = server;
    ApiRequestBase.DatevApiHostUrl = server.Urls.First() + "/{SUBDOMAIN}";
    var api = new OnlineApis(_log, new RestSharpHelper(_log) { Timeout = TimeSpan.FromSeconds(30) });

    // A 404 with a JSON object body for document types yields an empty list for that client
    // instead of failing the whole structure.
    DatevUoConsultant consultant = Assert.Single((await api.GetDatevUoStructureAsync(Token)).DatevUoConsultants);
    Assert.Empty(Assert.Single(consultant.DatevUoClients).DatevUoDocumentTypes);
    Assert.Empty((await api.GetDatevUoStructureAsync(() => Task.FromResult("expired"))).DatevUoConsultants);
  }

  [Fact]
  public async Task MasterClientsWithANaturalAndALegalPerson()
  {
    // The query of the request becomes the file name.
    Write("master-data-master-clients/platform/v3/master-clients/expand=false.json", """
      [ { "id": "0f8fad5b-d9cb-469f-a165-70867728950e", "data_environment_number": 1,
          "container": { "name": "Muster", "number": 10001, "consultant_number": 4711,
            "addressees": [ { "type": "natural_person", "current_surname": "Muster", "firstname": "Max" },
                            { "type": "legal_person", "current_company_name": "Muster GmbH" } ] } } ]
      """);
    var (server, api) = await StartAsync();
    await using var _ = server;

    // Name, number and consultant number come from the container, whether the addressees are
    // natural or legal persons.
    MasterDataClient client = Assert.Single(await api.GetMasterClientsAsync(Token));
    Assert.Equal(("Muster", 10001, 4711), (client.Name, client.Number, client.ConsultantNumber));
  }

  [Fact]
  public async Task CallLimiterHoldsTheCallAfter480WithinAMinute()
  {
    // Init resets the static counters before counting starts.
    var limiter = new ApiCallLimiter(_log);
    limiter.Init();
    var stopwatch = Stopwatch.StartNew();
    // 480 calls within a minute must pass without waiting. Ten seconds leaves room for a slow
    // machine.
    for (int i = 0; i < 480; i++)
    {
      await limiter.AwaitApiCallLimiter();
    }
    Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(10));

    // Not awaited: the 481st call must still be pending after half a second, which shows the
    // limiter holds it.
    Task call481 = limiter.AwaitApiCallLimiter();
    await Task.Delay(500);
    Assert.False(call481.IsCompleted);
    // Resets the static counters so later tests in the collection start from zero.
    limiter.Init();
  }
}
