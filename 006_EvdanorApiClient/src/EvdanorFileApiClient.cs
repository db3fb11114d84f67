/*
 * Uploads files such as log archives to a fixed upload endpoint as multipart POST requests with
 * HTTP basic authentication, using RestSharp. The RestClient is built with the current credentials
 * and base URL, and SetCredentials rebuilds it, so credentials must be set before uploading. Both
 * upload paths treat either an HTTP 200 or a true response body as success.
 */
using RestSharp;
using RestSharp.Authenticators;

using Evdanor.ApiClient.Interfaces;
using Evdanor.Logging.Interfaces;

using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Evdanor.ApiClient;

public class EvdanorFileApiClient : IEvdanorFileApiClient
{
    private readonly ILogger _log;

    /// <summary>
    /// Replaced by each Init call; the authenticator captures the credentials present at that
    /// moment.
    /// </summary>
    private IRestClient _restClient;
    private string _httpAuthUsername;
    private string _httpAuthPassword;

    private const string API_URL = "https://log.device-portal.example";
    private const string ENDPOINT = "/upload/";
    /// <summary>
    /// Static and settable; it is read only when Init runs, so a change affects clients built or
    /// re-initialised afterwards.
    /// </summary>
    public static string ApiUrl { get; set; } = API_URL;

    public EvdanorFileApiClient(ILogger logger)
    {
        // A null logger fails construction immediately.
        _log = logger ?? throw new Exception("ILogger not initialized!");

        // At this point both credentials are still null, so uploads before SetCredentials run with
        // an authenticator built from null values.
        Init();
    }

    private void Init()
    {
        var options = new RestClientOptions(ApiUrl)
        {
            Authenticator = new HttpBasicAuthenticator(_httpAuthUsername, _httpAuthPassword)
        };

        _restClient = new RestClient(options);
    }

    /// <summary>
    /// Rebuilds the RestClient so the new credentials take effect; calling it again replaces the
    /// earlier pair.
    /// </summary>
    public void SetCredentials(string httpAuthUsername, string httpAuthPassword)
    {
        _httpAuthUsername = httpAuthUsername;
        _httpAuthPassword = httpAuthPassword;

        Init();
    }

    public bool UploadFile(string file)
    {
        _log.Info("UploadFile( file: '" + file + "' )");

        bool succeeded = false;

        // Force TLS 1.2 for this client
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        var request = new RestRequest(ENDPOINT);
        request.Method = Method.Post;
        request.AlwaysMultipartFormData = true;
        request.AddHeader("Accept", "application/json");
        request.AddHeader("Content-Type", "multipart/form-data");
        request.AddHeader("Accept-Encoding", "gzipn, deflate");
        request.AddFile("filename", file, null, null);

        var httpResult = _restClient.Execute<bool>(request);

        if (httpResult.IsSuccessful && httpResult.Data)
        {
            succeeded = true;
        }

        // A 200 status counts as success even if the body did not deserialize to true.
        if (httpResult.StatusCode == HttpStatusCode.OK)
        {
            succeeded = true;
        }

        _log.Debug($"succeeded: {succeeded}");

        return succeeded;
    }

    /// <summary>
    /// Async variant of UploadFile; the cancellation token is passed to RestSharp, and cancellation
    /// surfaces as an exception to the caller.
    /// </summary>
    public async Task<bool> UploadFileAsync(string file, CancellationToken cancellationToken)
    {
        _log.Info("UploadFileAsync( file: '" + file + "' )");
        
        bool succeeded = false;

        // Force TLS 1.2 for this client
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

        var request = new RestRequest(ENDPOINT);
        request.Method = Method.Post;
        request.AlwaysMultipartFormData = true;
        request.AddHeader("Content-Type", "multipart/form-data");
        request.AddHeader("Accept-Encoding", "gzipn, deflate");
        // The file part is sent with an explicit application/zip content type, unlike the
        // synchronous variant, which passes none.
        request.AddFile("filename", file, "application/zip"); // content header --> 'Content-Type: application/zip'
        
        var httpResult = await _restClient.ExecutePostAsync<bool>(request, cancellationToken);

        if (httpResult.IsSuccessful && httpResult.Data)
        {
            succeeded = true;
        }

        if (httpResult.StatusCode == HttpStatusCode.OK)
        {
            succeeded = true;
        }

        _log.Debug($"succeeded: {succeeded}");

        return succeeded;
    }
}
