/*
 * Checks that the REST helper builds clients with the given proxy and timeout, and composes host
 * names from scheme, subdomain and base. It also adds the client-id and bearer headers to
 * requests, sets basic auth when asked, and ends a call whose cancellation token is already
 * cancelled.
 */
using System.Net;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using RestSharp;
using RestSharp.Authenticators;
using Xunit;

namespace Evdanor.Tests.Helper;

public class RestSharpHelperTests
{
  [Fact]
  public async Task BuildsClientsAndDatevRequests()
  {
    using var log = new Logger(Directory.CreateTempSubdirectory().FullName, "rest");
    var proxy = new WebProxy("http://127.0.0.1:3128");
    IRestSharpHelper restSharpHelper = new RestSharpHelper(log, proxy, TimeSpan.FromSeconds(7));

    // The subdomain becomes the first host label, in front of the given host and base path.
    var client = restSharpHelper.CreateRestClient("https://", "accounting-documents", "api.datev.de/platform/v2");
    Assert.Same(proxy, client.Options.Proxy);
    Assert.Equal(TimeSpan.FromSeconds(7), client.Options.Timeout);

    // {id} stays a URL segment that is filled in afterwards. The request carries X-Datev-Client-Id
    // and an Authorization header with the Bearer prefix.
    var request = restSharpHelper.CreateDatevRestRequest("clients/{id}", Method.Get, "client-id-1", "token-1");
    request.AddUrlSegment("id", "4711");
    Assert.Equal(new Uri("https://accounting-documents.api.datev.de/platform/v2/clients/4711"), client.BuildUri(request));
    var headers = request.Parameters.Where(p => p.Type == ParameterType.HttpHeader).ToDictionary(p => p.Name, p => p.Value);
    Assert.Equal("client-id-1", headers["X-Datev-Client-Id"]);
    Assert.Equal("Bearer token-1", headers["Authorization"]);

    var basic = restSharpHelper.CreateRestClientWithBasicAuth("https://login.datev.de/", "id", "secret");
    Assert.IsType<HttpBasicAuthenticator>(basic.Options.Authenticator);

    // Proxy and CancellationToken are changed before the next client and call are made.
    restSharpHelper.Proxy = null;
    restSharpHelper.CancellationToken = new CancellationToken(canceled: true);
    // The cancelled token makes ExecuteAsync return an Aborted response instead of throwing.
    var response = await restSharpHelper.ExecuteAsync(restSharpHelper.CreateRestClient("http://127.0.0.1:9/"), restSharpHelper.CreateRestRequest("health", Method.Get));
    Assert.Equal(ResponseStatus.Aborted, response.ResponseStatus);
  }
}
