/*
 * Tests the update-feed check, the support log upload, the second API client and the version-list
 * helper. Most tests run against a local HTTP server (ApiStandIn.StandInServer) that serves files
 * written under the temporary data folder `_data` and stores posted bodies under `_data/_posted`.
 * Each test writes its JSON first, then starts the server, then points a client at
 * `server.Urls.First()`. xUnit creates a new instance for each test, so every test gets its own
 * logger folder and data folder. The upload test also sets the static
 * `EvdanorFileApiClient.ApiUrl`, which is process-wide state.
 */
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using Evdanor.ApiClient;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Models.Api;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Evdanor.Tests.ApiClient;

public class ApiClientTests : IDisposable
{
  /// <summary>
  /// The logger writes into its own temporary folder and is released in Dispose after each test.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "apiclient");
  readonly string _data = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Sets both SupportBaseUrl and ApiBaseUrl to the same server, so whichever base the check uses
  /// hits the local files.
  /// </summary>
  EvdanorSupportVersions Feed(string baseUrl) =>
    new(_log, new JsonHelper(_log, 5000)) { SupportBaseUrl = baseUrl, ApiBaseUrl = baseUrl };

  [Fact]
  public async Task UpdateCheckFindsANewerVersionInTheFeed()
  {
    Directory.CreateDirectory(Path.Combine(_data, "static", "updateCheck"));
    File.WriteAllText(Path.Combine(_data, "static", "updateCheck", "versions.json"), """
      { "Applications": [
        { "ApplicationName": "Scanbox", "VersionInfos": [ { "Name": "Scanbox", "Version": "9.0.0.0" } ] },
        { "ApplicationName": "IndexCreator", "VersionInfos": [
          { "Name": "IndexCreator 1.1", "Version": "1.1.0.0", "DownloadUrl": "https://example.invalid/ic-1.1.msi" },
          { "Name": "IndexCreator 1.2", "Version": "1.2.0.0", "DownloadUrl": "https://example.invalid/ic-1.2.msi" } ] } ] }
      """);
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);
    var feed = Feed(server.Urls.First());

    Assert.True(feed.IsNewVersionAvailable(new Version(1, 1, 0, 0), "IndexCreator", out var newest));
    Assert.Equal(new Version(1, 2, 0, 0), newest.Version);
    Assert.False(feed.IsNewVersionAvailable(new Version(1, 2, 0, 0), "IndexCreator", out var none));
    Assert.Null(none);
  }

  [Fact]
  public void UpdateCheckWithUnreachableFeedFindsNothing()
  {
    // Binding to port 0 gets a free port from the OS. Stopping the listener leaves nothing
    // listening there, so the connection is refused.
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();

    // A refused connection must give false and a null out value rather than an exception.
    Assert.False(Feed($"http://127.0.0.1:{closedPort}").IsNewVersionAvailable(new Version(1, 0), "IndexCreator", out var none));
    Assert.Null(none);
  }

  [Fact]
  public async Task SupportLogUploadSendsTheZippedLogFolder()
  {
    string logs = Directory.CreateTempSubdirectory().FullName;
    File.WriteAllText(Path.Combine(logs, "Evdanor.IndexCreator.log"), "log line");
    // The server's basic credentials, which must match the user and password passed to
    // UploadLogFilesAsync.
    File.WriteAllText(Path.Combine(_data, "_auth.json"), """{ "basic": { "user": "evdanor.IndexCreator", "password": "<TOKEN_KEY>" } }""");
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);
    EvdanorFileApiClient.ApiUrl = server.Urls.First();

    // As 014 SupportViewModel builds and calls it.
    var fileWrapper = new FileWrapper();
    var uploader = new LogFilesUploader(_log, new Zip(_log, fileWrapper), new DirectoryWrapper(), fileWrapper,
      new FileSystemHelper(_log), new EvdanorApiClient(_log));
    // "T1" shows up in the uploaded file name checked below.
    bool state = await uploader.UploadLogFilesAsync(logs, "T1", false, default, "evdanor.IndexCreator", "<TOKEN_KEY>");

    Assert.True(state);
    // Exactly one file must arrive under `_posted/upload`.
    string zip = Assert.Single(Directory.GetFiles(Path.Combine(_data, "_posted", "upload")));
    // The name is "1-sb.IC.LogFiles_T1_", then digits, dashes and underscores, then ".zip".
    Assert.Matches(@"1-sb\.IC\.LogFiles_T1_[-0-9_]+\.zip$", zip);
    using var archive = ZipFile.OpenRead(zip);
    Assert.Contains(archive.Entries, e => e.FullName.EndsWith("Evdanor.IndexCreator.log"));
    // The upload zips a copy: the log file stays in the log folder.
    Assert.True(File.Exists(Path.Combine(logs, "Evdanor.IndexCreator.log")));
  }

  [Fact]
  public async Task ApiClient2OnACustomUrlAsksThatHost()
  {
    // The path `api/DeviceStyle/SBIC/kanzlei-1.json` answers GetDeviceStyleAsync(SBIC,
    // "kanzlei-1").
    Directory.CreateDirectory(Path.Combine(_data, "api", "DeviceStyle", "SBIC"));
    File.WriteAllText(Path.Combine(_data, "api", "DeviceStyle", "SBIC", "kanzlei-1.json"), """{ "Name": "Kanzlei", "PrimaryColor": "#003366" }""");
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);
    // With the environment set to Custom, the client asks the host set in EvdanorApiUrl on the
    // next line.
    var client = new Evdanor.ApiClient2.EvdanorApiClient2(_log) { EvdanorApiEnvironment = EvdanorApiEnvironment.Custom };
    client.EvdanorApiUrl = server.Urls.First();

    DeviceStyle style = await client.GetDeviceStyleAsync(EvdanorApplicationType.SBIC, "kanzlei-1");

    Assert.Equal(("Kanzlei", "#003366"), (style.Name, style.PrimaryColor));
  }

  [Fact]
  public void VersionsToUpdateAreThoseAfterTheLocalOne()
  {
    List<string> remote = ["1.0.0.0", "1.1.0.0", "1.1.0.1", "1.2.0.0"];

    Assert.Equal(["1.1.0.1", "1.2.0.0"], Versions.GetVersionsToUpdate(remote, "1.1.0.0"));
    Assert.Empty(Versions.GetVersionsToUpdate(remote, "1.2.0.0"));
    Assert.Empty(Versions.GetVersionsToUpdate(remote, "0.9.0.0"));
    Assert.Empty(Versions.GetVersionsToUpdate([], "1.0.0.0"));
  }
}
