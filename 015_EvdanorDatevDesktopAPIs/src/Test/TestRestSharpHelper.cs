using System.Net;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using RestSharp;

namespace Evdanor.Datev.DesktopAPIs.Test
{
    /// <summary>
    /// IRestSharpHelper that sends nothing: ExecuteAsync answers each request with the response
    /// simulator's file for it (200), or 404 with an empty body when the simulator has none.
    /// Clients and requests are built as by RestSharpHelper.
    /// </summary>
    public class TestRestSharpHelper : IRestSharpHelper
    {
        private readonly ILogger _log;
        private readonly RestSharpHelper _restSharpHelper;

        public IDatevResponseSimulator ResponseSimulator { get; set; }

        public bool LogRequests { get => _restSharpHelper.LogRequests; set => _restSharpHelper.LogRequests = value; }
        public IWebProxy Proxy { get => _restSharpHelper.Proxy; set => _restSharpHelper.Proxy = value; }
        public TimeSpan Timeout { get => _restSharpHelper.Timeout; set => _restSharpHelper.Timeout = value; }
        public CancellationToken CancellationToken { get => _restSharpHelper.CancellationToken; set => _restSharpHelper.CancellationToken = value; }

        public TestRestSharpHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = new RestSharpHelper(_log);
            ResponseSimulator = new DatevResponseSimulator(_log);
        }

        public IRestClient CreateRestClient() => _restSharpHelper.CreateRestClient();
        public IRestClient CreateRestClient(string baseUrl) => _restSharpHelper.CreateRestClient(baseUrl);
        public IRestClient CreateRestClient(Uri baseUrl) => _restSharpHelper.CreateRestClient(baseUrl);
        public IRestClient CreateRestClient(string protocol, string url) => _restSharpHelper.CreateRestClient(protocol, url);
        public IRestClient CreateRestClient(string protocol, string subdomain, string baseUrl) => _restSharpHelper.CreateRestClient(protocol, subdomain, baseUrl);
        public IRestClient CreateRestClientWithBasicAuth(string baseUrl, string username, string password) => _restSharpHelper.CreateRestClientWithBasicAuth(baseUrl, username, password);
        public RestRequest CreateRestRequest(string resource, Method method) => _restSharpHelper.CreateRestRequest(resource, method);
        public RestRequest CreateDatevRestRequest(string resource, Method method, string datevApiClientId, string accessToken) =>
            _restSharpHelper.CreateDatevRestRequest(resource, method, datevApiClientId, accessToken);

        public Task<RestResponse> ExecuteAsync(IRestClient client, RestRequest request)
        {
            _log.Verbose($"ExecuteAsync( simulated: {request.Method} {request.Resource} )");

            string content = ResponseSimulator.GetSimulatedResponse(request.Resource, HttpStatusCode.OK, request.Method);
            HttpStatusCode statusCode = content is null ? HttpStatusCode.NotFound : HttpStatusCode.OK;

            RestResponse response = new(request)
            {
                StatusCode = statusCode,
                StatusDescription = statusCode.ToString(),
                IsSuccessStatusCode = statusCode == HttpStatusCode.OK,
                ResponseStatus = ResponseStatus.Completed,
                Content = content ?? string.Empty,
                ResponseUri = client.BuildUri(request)
            };

            return Task.FromResult(response);
        }
    }
}
