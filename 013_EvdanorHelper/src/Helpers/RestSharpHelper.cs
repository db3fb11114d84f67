/*
 * Builds RestSharp clients and requests and runs requests asynchronously, applying one shared
 * proxy, timeout and cancellation token kept on the helper. Each CreateRestClient overload builds
 * a RestClientOptions, copies Proxy and Timeout into it, optionally adds HTTP basic authentication
 * and wraps it in a new RestClient. ExecuteAsync sends a request on a given client with the
 * helper's CancellationToken and can log the request first when LogRequests is set. Proxy and
 * Timeout are read when a client is created, while CancellationToken is read on every ExecuteAsync
 * call.
 */
using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using RestSharp;
using RestSharp.Authenticators;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public class RestSharpHelper : IRestSharpHelper
    {
        private readonly ILogger _log;
        public bool LogRequests { get; set; } = false;
        public IWebProxy Proxy {get; set;} = null;
        /// <summary>
        /// Copied into each client's options when it is created, so changing it later does not
        /// affect clients built earlier.
        /// </summary>
        public TimeSpan Timeout {get; set;} = TimeSpan.FromSeconds(100);
        /// <summary>
        /// Read on each ExecuteAsync call, so replacing it affects every later request, including
        /// those on clients built earlier.
        /// </summary>
        public CancellationToken CancellationToken {get; set;} = CancellationToken.None;
        
        /// <summary>
        /// Used only by GetEffectiveTimeoutMs when Timeout is zero or negative.
        /// </summary>
        private const int DEFAULT_TIMEOUT_MS = 10000;

        public RestSharpHelper(ILogger logger)
        {
            // A null logger fails construction with a plain Exception, so later logging calls need
            // no null check.
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
        }

        public RestSharpHelper(ILogger logger, IWebProxy proxy, TimeSpan timeout)
        {
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
            Proxy = proxy;
            Timeout = timeout;
        }

        public RestSharpHelper(ILogger logger, IWebProxy proxy, TimeSpan timeout, CancellationToken cancellationToken)
        {
            _log = logger ?? throw new System.Exception("ILogger not initialized!");
            Proxy = proxy;
            Timeout = timeout;
            CancellationToken = cancellationToken;
        }

        //Create a basic restclient
        public IRestClient CreateRestClient()
        {
            return CreateBasicRestClient();
        }

        //Create a restclient by string baseurl
        public IRestClient CreateRestClient(string baseUrl)
        {
            return CreateBasicRestClient(baseUrl);
        }

        //Create a restclient by string baseurl with basic authentication
        public IRestClient CreateRestClientWithBasicAuth(string baseUrl, string username, string password)
        {
            _log.Debug($"CreateRestClientWithBasicAuth( baseUrl: '{baseUrl}' )");

            return CreateBasicRestClient(baseUrl, username, password);
        }

        //Create a restclient by uri
        public IRestClient CreateRestClient(Uri baseUrl)
        {
            return CreateBasicRestClient(baseUrl);
        }

        /// <summary>
        /// protocol and url are joined without a separator, so protocol must carry its own "://".
        /// </summary>
        public IRestClient CreateRestClient(string protocol, string url)
        {
            var baseUrl = protocol + url;
            return CreateBasicRestClient(baseUrl);
        }

        /// <summary>
        /// Builds protocol + subdomain + "." + baseUrl; an empty subdomain would leave a leading
        /// dot in the host.
        /// </summary>
        public IRestClient CreateRestClient(string protocol, string subdomain, string baseUrl)
        {
            var baseUrl2 = protocol + subdomain + "." + baseUrl;
            return CreateBasicRestClient(baseUrl2);
        }

        //Create a restrequest
        public RestRequest CreateRestRequest(string resource, Method method)
        {
            return new RestRequest(resource, method);
        }

        /// <summary>
        /// Adds the client-id header and an Authorization header in Bearer form; neither argument
        /// is checked, so a null token gives "Bearer " with nothing after it.
        /// </summary>
        public RestRequest CreateDatevRestRequest(string resource, Method method, string datevApiClientId, string accessToken)
        {
            var request = new RestRequest(resource, method);
            
            request.AddHeader("X-Datev-Client-Id", datevApiClientId);
            request.AddHeader("Authorization", $"Bearer {accessToken}");
            
            return request;
        }

        /// <summary>
        /// Mutates and returns the same options instance, so the callers' new RestClientOptions
        /// carries the helper's Proxy and Timeout.
        /// </summary>
        private RestClientOptions SetRestClientOptions(RestClientOptions options)
        {
            options.Proxy = Proxy;
            options.Timeout = Timeout;
            
            return options;
        }
        
        /// <summary>
        /// Turns Timeout into whole milliseconds, e.g. 2.5 s becomes 2500, and uses 10000 ms when
        /// Timeout is zero or negative.
        /// </summary>
        private int GetEffectiveTimeoutMs()
        {
            // If Timeout is 0 or not set, use default
            if (Timeout <= TimeSpan.Zero)
            {
                return DEFAULT_TIMEOUT_MS;
            }
            
            return (int)Timeout.TotalMilliseconds;
        }

        //Create a restclient - internal function
        private IRestClient CreateBasicRestClient()
        {
            var restClient = new RestClient(SetRestClientOptions(new RestClientOptions()));

            return restClient;
        }

        private IRestClient CreateBasicRestClient(string baseUrl)
        {
            var restClient = new RestClient(SetRestClientOptions(new RestClientOptions(baseUrl)));

            return restClient;
        }

        private IRestClient CreateBasicRestClient(Uri baseUri)
        {
            var restClient = new RestClient(SetRestClientOptions(new RestClientOptions(baseUri)));

            return restClient;
        }

        private IRestClient CreateBasicRestClient(string baseUrl, string username, string password)
        {

            // The authenticator is set after the shared options, so credentials apply only to this
            // client.
            var options = SetRestClientOptions(new RestClientOptions(baseUrl));
            
            var basicAuthenticator = new HttpBasicAuthenticator(username, password);
            options.Authenticator = basicAuthenticator;
            var restClient = new RestClient(options);

            return restClient;
        }

        //Execute restsharp async
        public async Task<RestResponse> ExecuteAsync(IRestClient client, RestRequest request)
        {

            if(LogRequests)
            {
                // Logs method, resource and the parameter collection's string form at Debug
                // verbosity; header values, including bearer tokens, are not part of this text.
                _log.Verbose($"ExecuteAsync( RestRequest: {request.Method} {request.Resource} {request.Parameters} )", Evdanor.Logging.Models.Enums.VerbosityLevel.Debug);
            }

             // Uses the helper's CancellationToken rather than one passed per call; cancelling it
             // affects every request this helper runs.
             var response = await client.ExecuteAsync(request, CancellationToken);
            return response;
        }
    }
}
