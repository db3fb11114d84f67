/*
 * Tests the JSON helper's download with fallback over several URLs, and its lenient parsing into
 * WindowsUpdatesChecks. A one-shot HttpListener serves the second URL, while the first URL points
 * at a port that nothing binds.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging;
using Xunit;

namespace Evdanor.Tests.Helper;

public class JsonHelperTests
{
  /// <summary>
  /// Lets the operating system pick a free loopback port, then releases it so the test can bind it
  /// or leave it unbound.
  /// </summary>
  private static int FreePort()
  {
    var listener = new TcpListener(IPAddress.Loopback, 0);
    listener.Start();
    int port = ((IPEndPoint)listener.LocalEndpoint).Port;
    listener.Stop();
    return port;
  }

  [Fact]
  public void TryDownloadJsonFallsBackToTheNextUrlAndParses()
  {
    // This port is never bound, so a request to it cannot connect.
    int deadPort = FreePort();
    int port = FreePort();
    using var server = new HttpListener();
    server.Prefixes.Add($"http://127.0.0.1:{port}/");
    server.Start();
    // Answers a single request with the JSON body and then closes the response.
    var serving = Task.Run(async () =>
    {
      var context = await server.GetContextAsync();
      byte[] body = Encoding.UTF8.GetBytes("{\"RequiredHotfixes\":[{\"OS\":\"22H2\",\"KB\":\"KB5005565\"}]}");
      context.Response.ContentType = "application/json";
      context.Response.OutputStream.Write(body);
      context.Response.Close();
    });

    using var log = new Logger(Directory.CreateTempSubdirectory().FullName, "json");
    IJsonHelper jsonHelper = new JsonHelper(log, 10000);
    var urls = new[] { $"http://127.0.0.1:{deadPort}/windowsUpdates.json", $"http://127.0.0.1:{port}/windowsUpdates.json" };

    // The failure on the first URL is passed over, and the second URL's body ends up in json.
    Assert.True(jsonHelper.TryDownloadJson(urls, out string json));
    Assert.True(serving.Wait(10000));
    var checks = jsonHelper.TryParseJson<WindowsUpdatesChecks>(json);
    // The JSON names OS and KB map to OperatingSystem and HotfixKbName.
    Assert.Equal("22H2", checks.RequiredHotfixes.Single().OperatingSystem);
    Assert.Equal("KB5005565", checks.RequiredHotfixes[0].HotfixKbName);
    // Unparsable input yields an object with an empty list, not null or an exception.
    Assert.Empty(jsonHelper.TryParseJson<WindowsUpdatesChecks>("{ not json").RequiredHotfixes);

    // No URL answering is no success.
    Assert.False(jsonHelper.TryDownloadJson([$"http://127.0.0.1:{deadPort}/windowsUpdates.json"], out json));
    // On failure the out value is empty.
    Assert.Empty(json);
  }
}
