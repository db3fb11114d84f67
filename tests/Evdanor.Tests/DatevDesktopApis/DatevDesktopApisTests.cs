/*
 * Tests DatevDesktopApis against a local HTTP server that answers each request from a JSON file
 * written under the matching path in `_data`. `_auth.json` sets the basic credentials
 * "dms-user"/"secret". The tests cover a full structure fetch and its conversion to a selection
 * tree, failed requests (wrong password, closed port) and document posting. Failed calls return
 * empty results and record their error in GetErrorMessage instead of throwing.
 */
using System.Net;
using System.Net.Sockets;
using Evdanor.Datev.DesktopAPIs;
using Evdanor.IndexCreator.Components;
using Evdanor.Logging;
using Evdanor.Models.Datev.DatevDms;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Evdanor.Tests.DatevDesktopApis;

// DesktopApiSettings holds one connection per process, so these tests run one after the other.
[Collection("DesktopApiSettings")]
public class DatevDesktopApisTests : IDisposable
{
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "datevdesktop");
  readonly string _data = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  void Write(string path, string json)
  {
    // Creates the parent folders, so that nested API paths such as `datev/api/dms/v2/…` can be
    // written.
    string file = Path.Combine(_data, path);
    Directory.CreateDirectory(Path.GetDirectoryName(file));
    File.WriteAllText(file, json);
  }

  // As 014 FetchStructureViewModel and App set it up (the stand-in speaks http).
  Evdanor.Datev.DesktopAPIs.DatevDesktopApis Api(int port, string password) =>
    new(_log)
    {
      Timeout = TimeSpan.FromSeconds(30),
      Settings = new("127.0.0.1", port, "dms-user", password) { Protocol = "http", UseResponseSimulator = false }
    };

  async Task<WebApplication> StartAsync()
  {
    // The client passes "secret" or "wrong" as its password, so a wrong password gets a 401.
    Write("_auth.json", """{ "basic": { "user": "dms-user", "password": "secret" } }""");
    return await ApiStandIn.StandInServer.StartAsync(_data);
  }

  /// <summary>
  /// The client settings take a host and a port, not a URL, so the port is taken from the server's
  /// first URL.
  /// </summary>
  static int Port(WebApplication server) => new Uri(server.Urls.First()).Port;

  [Fact]
  public async Task DmsStructureAndMasterDataClientsAreFetched()
  {
    // Two domains. The first has one folder with two registers.
    Write("datev/api/dms/v2/domains.json", """
      [ { "id": 1, "name": "Mandanten", "is_selected": true, "correspondence_partner": { "domain": "clients", "link": "x" },
          "folder": [ { "id": 10, "name": "Steuern", "registers": [ { "id": 100, "name": "Belege" }, { "id": 101, "name": "Bescheide" } ] } ] },
        { "id": 2, "name": "Kanzlei", "folder": [] } ]
      """);
    // The SCIM user's nested name.givenName and name.familyName end up as GivenName and
    // FamilyName.
    Write("datev/api/iam/v1/Users.json", """
      { "totalResults": 1, "Resources": [ { "id": "u-1", "displayName": "Max Muster", "name": { "givenName": "Max", "familyName": "Muster" } } ] }
      """);
    Write("datev/api/dms/v2/property-templates.json", """
      [ { "id": 7, "name": "Auftrag", "document_class": 1, "inbox_document_type_number": 3, "outbox_document_type_number": 4 } ]
      """);
    // The second client has status "inactive" and a type the enum does not name.
    Write("datev/api/master-data/v1/clients.json", """
      [ { "id": "c-1", "name": "Muster GmbH", "number": 10001, "status": "active", "type": "legalperson" },
        { "id": "c-2", "name": "Erika Beispiel", "number": 10002, "status": "inactive", "type": "natural_person" } ]
      """);
    await using WebApplication server = await StartAsync();
    var api = Api(Port(server), "secret");

    DmsStructure structure = await api.DmsGetStructureAsync();

    Assert.Equal(["Mandanten", "Kanzlei"], structure.DmsDomains.Select(d => d.Name));
    DmsDomainFolder folder = Assert.Single(structure.DmsDomains[0].Folders);
    Assert.Equal((10, "Steuern"), (folder.Id, folder.Name));
    Assert.Equal([100, 101], folder.Registers.Select(r => r.Id));
    ScimDatevUser user = Assert.Single(structure.DatevUsers);
    Assert.Equal(("u-1", "Max Muster", "Max", "Muster"), (user.Id, user.DisplayName, user.GivenName, user.FamilyName));
    DmsPropertyTemplate template = Assert.Single(structure.PropertyTemplates);
    Assert.Equal((7, "Auftrag", 3, 4), (template.Id, template.Name, template.InboxDocumentTypeNumber, template.OutboxDocumentTypeNumber));
    // After a fully successful fetch, no error is recorded.
    Assert.Null(api.GetErrorMessage());

    // The clients are the master-data clients.
    List<DmsClient> clients = structure.DmsClients;
    Assert.Equal(["Muster GmbH", "Erika Beispiel"], clients.Select(c => c.Name));
    // Number and Status are nullable, so their values are read through Value.
    Assert.Equal((10001L, StatusEnum.Active, TypeEnum.Legalperson), (clients[0].Number.Value, clients[0].Status.Value, clients[0].Type));
    // A type the enum does not name falls back to Unknown.
    Assert.Equal((StatusEnum.Inactive, TypeEnum.Unknown), (clients[1].Status.Value, clients[1].Type));

    // As FetchDatevDms hands it on: one tree root per client with its domains, folders and registers.
    var tree = new StructureConverter(_log).CreateStructureSelectionFromDatevDms(structure);
    // The tree has one root per master-data client, in client order.
    Assert.Equal(["Muster GmbH", "Erika Beispiel"], tree.Select(t => t.Name));
    // tree[1] is the second client. Its first child is the domain "Mandanten", then the folder
    // "Steuern", whose children are the two registers.
    Assert.Equal(["Belege", "Bescheide"], tree[1].Childs[0].Childs[0].Childs.Select(r => r.Name));
  }

  [Fact]
  public async Task WrongPasswordAndUnreachableHostGiveAnEmptyStructureAndAnError()
  {
    Write("datev/api/dms/v2/domains.json", """[ { "id": 1, "name": "Mandanten", "folder": [] } ]""");
    // The server is disposed at the end of this block, before the closed-port part runs.
    await using (WebApplication server = await StartAsync())
    {
      var api = Api(Port(server), "wrong");
      DmsStructure structure = await api.DmsGetStructureAsync();

      // The 401 gives empty lists instead of an exception, and the status text lands in the error
      // message.
      Assert.Empty(structure.DmsDomains);
      Assert.Empty(structure.DatevUsers);
      Assert.Contains("Status: '401 - Unauthorized'", api.GetErrorMessage());

      // The current-user request records its failure as well.
      await api.ScimGetUsersMeAsync();
      Assert.Contains("Status: '401 - Unauthorized'", api.GetErrorMessage());
    }

    // The listener gets a free port from the OS and is then stopped, so connections to that port
    // are refused.
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();

    var unreachable = Api(closedPort, "secret");
    // The refused connection also gives an empty list and a non-empty error message.
    Assert.Empty(await unreachable.ClientMasterDataGetClientsAsync());
    Assert.False(string.IsNullOrEmpty(unreachable.GetErrorMessage()));
  }

  [Fact]
  public async Task EchoAnswersAndDocumentFileIsUploaded()
  {
    Write("datev/api/diagnostics/v1/echo.json", """{ "id": "e-1", "echo_message": "hello" }""");
    string file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "scan.pdf");
    File.WriteAllText(file, "%PDF-1.4 test");
    await using WebApplication server = await StartAsync();
    var api = Api(Port(server), "secret");

    // The echo request is answered from echo.json, and the call reports true.
    Assert.True(await api.DiagGetEchoAsync());

    // Step 1 of the v2.0 posting: the file goes up as the multipart part "document". (Step 2, the JSON
    // body with content type "application/json;charset=utf-8", is refused by RestSharp 112 before sending.)
    await api.DmsPostDocumentsV2Async(file, DmsFeature.DokAb, classId: 1, domainId: 1, folderId: 10, registerId: 100,
      documentStateId: 5, userId: Guid.NewGuid().ToString(), correspondencePartnerGuid: "c-1", description: "Belege 2024", propertyTemplateId: 7);

    // The code sends it with the header "Content-Type: application/octet-stream", so the stand-in keeps the raw body.
    string body = File.ReadAllText(Path.Combine(_data, "_posted", "datev", "api", "dms", "v2", "document-files", "1.bin"));
    // The first posted document file is stored as 1.bin. Its multipart part is named "document"
    // and keeps the original file name.
    Assert.Contains("name=\"document\"; filename=\"scan.pdf\"", body);
    // The part carries the content type "application/pdf", and the next check finds the file's
    // bytes in the body.
    Assert.Contains("Content-Type: application/pdf", body);
    Assert.Contains("%PDF-1.4 test", body);
  }
}
