/*
 * Contract for building RestSharp clients and requests from shared settings (request logging,
 * proxy, timeout, cancellation token) and executing them asynchronously; base addresses come as a
 * string, a Uri, protocol plus host parts, or with basic authentication.
 */
using RestSharp;
using System.Net;

namespace Evdanor.Helper.Interfaces
{
    public interface IRestSharpHelper
    {
        bool LogRequests { get; set; }
        IWebProxy? Proxy { get; set; }
        TimeSpan Timeout { get; set; }
        CancellationToken CancellationToken { get; set; }
        IRestClient CreateRestClient();
        IRestClient CreateRestClient(string baseUrl);
        IRestClient CreateRestClient(Uri baseUrl);
        IRestClient CreateRestClient(string protocol, string url);
        IRestClient CreateRestClient(string protocol, string subdomain, string baseUrl);
        IRestClient CreateRestClientWithBasicAuth(string baseUrl, string username, string password);
        RestRequest CreateRestRequest(string resource, Method method);
        /// <summary>
        /// Needs a DATEV API client id and access token besides the resource and method.
        /// </summary>
        RestRequest CreateDatevRestRequest(string resource, Method method, string datevApiClientId, string accessToken);
        Task<RestResponse> ExecuteAsync(IRestClient client, RestRequest request);
    }
}
