/*
 * Wraps a remote REST API's income-tax document endpoints: it lists the clients that granted
 * access, reads one client, reads and creates tax years, reads a tax year's folders and uploads a
 * file into a folder. Every call takes the same path. The method fills an endpoint template,
 * builds an authenticated request through the RestSharp helper from the API client id and the
 * caller's access token, and logs the request with its full URI. It then runs the request on the
 * one RestClient created at construction, logs the response, and hands it to a response handler
 * with a delegate that turns the JSON body into a typed response object. Tax years and folders can
 * be read with a blocking or an async call, and both forms share this path. Uploads are checked
 * locally for existence, size and file type before anything is sent.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.Enums;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Helper.Models;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using System.Net;


namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    /// <summary>
    /// API Docs https://developer.datev.de/de/file/view/model-http-const-read-yaml/498706
    /// Api version: 1.0.0
    /// </summary>
    internal class MyTaxIncomeTaxDocumentsV100 : ApiRequestBase, IMyTaxIncomeTaxDocuments
    {
        /// <summary>
        /// The subdomain and version together select the base URL. Every path below is relative to
        /// it.
        /// </summary>
        private const string DATEV_API_SUBDOMAIN = "mytax-income-tax-documents";
        private const string DATEV_API_VERSION = "/v1";

        /// <summary>
        /// Path templates for the endpoints. The curly-brace tokens are filled with string.Replace,
        /// using the ids passed to each method as they are given.
        /// </summary>
        private const string GET_CLIENTS_ENDPOINT = "/clients"; 
        private const string GET_CLIENT_ENDPOINT = "/clients/{CLIENT-ID}";
        private const string GET_CLIENT_TAX_YEARS = "/clients/{CLIENT-ID}/tax-years";
        private const string POST_CLIENT_TAX_YEARS = "/clients/{CLIENT-ID}/tax-years";
        private const string GET_CLIENT_TAX_YEAR_FOLDERS = "/clients/{CLIENT-ID}/tax-years/{YEAR}/folders";
        private const string POST_DOCUMENT = "/clients/{CLIENT-ID}/tax-years/{YEAR}/folders/{FOLDER-ID}/documents";

        /// <summary>
        /// Provides the base URL, the API client id sent with every request, query-string building
        /// and the response handlers that wrap each result.
        /// </summary>
        private readonly IApiRequestBase _apiRequestBase;
        private readonly IFileWrapper _fileWrapper;
        private readonly IFileInfoWrapper _fileInfoWrapper;

        /// <summary>
        /// Built once in Init and shared by all request methods. Nothing here reassigns it later.
        /// </summary>
        private IRestClient _client;

        public MyTaxIncomeTaxDocumentsV100(ILogger logger,
                                           IRestSharpHelper restSharpHelper,
                                           IApiRequestBase apiRequestBase) : base(logger, restSharpHelper)
        {
            // A missing dependency stops construction at once with a plain Exception. Init below
            // needs this object to compute the base URL.
            _apiRequestBase = apiRequestBase ?? throw new Exception("IApiRequestBase not initialized!");

            // The file wrappers are created here, not passed in. Only PostDocument uses them, for
            // its existence and size checks.
            _fileWrapper = new FileWrapper();
            _fileInfoWrapper = new FileInfoWrapper();

            // Must run after _apiRequestBase is assigned, because the base URL comes from that
            // object.
            Init();
        }

        private void Init()
        {
            // GetBaseUrl combines the subdomain and version constants. The resulting client
            // resolves every later relative path against this base.
            _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(DATEV_API_SUBDOMAIN, DATEV_API_VERSION));
        }

        /// <summary>
        /// Returns a list of clients which have been granted access. Compare with the data in your own software to avoid uploading any unauthorized document sets.
        /// </summary>
        /// <param name="accessToken"></param>
        /// <param name="top"></param>
        /// <param name="skip"></param>
        /// <param name="searchText"></param>
        /// <returns>MyTaxConnectIncomeGetClientsResponse</returns>
        public async Task<IApiResponse> GetClientsAsync(string accessToken, int? top = null, int? skip = null, string searchText = null, bool? hideInactiveOmdClients = null)
        {
            // Each query parameter is added only when a value is supplied, in the order top, skip,
            // search-text, hide-inactive-omd-clients. For example, top 50 and skip 100 with no
            // search text add top=50 and skip=100 and nothing else.
            _log.Info($"GetClientsAsync( top: '{top}', skip: '{skip}', searchText: '{searchText}')");

            var url = GET_CLIENTS_ENDPOINT;
            // Null leaves the parameter out entirely. Zero is not null, so top 0 is sent as top=0.
            if (top != null) { url = _apiRequestBase.AddUrlParameter(url, $"top={top}"); }
            if (skip != null) { url = _apiRequestBase.AddUrlParameter(url, $"skip={skip}"); }
            // An empty search text is treated like null and sends no parameter. The text is
            // percent-encoded, so characters such as "&" or "#" cannot change the query.
            if (!string.IsNullOrEmpty(searchText)) { url = _apiRequestBase.AddUrlParameter(url, $"search-text={Uri.EscapeDataString(searchText)}"); }
            if (hideInactiveOmdClients != null)
            {
                // The value is written as lowercase literals because bool.ToString would produce
                // "True" or "False".
                url = _apiRequestBase.AddUrlParameter(url, $"hide-inactive-omd-clients={((bool)hideInactiveOmdClients ? "true" : "false")}");
            }

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            // This method is the only one in the class that also logs through _apiRequestBase, in
            // addition to the request helper on the next line.
            _apiRequestBase.LogRequest(_client, request);

            // BuildUri resolves the relative resource against the client's base URL, so the log
            // shows the complete address including the query string.
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             // The body is expected to be a JSON array of
                                                                             // clients. An empty array gives an empty list.
                                                                             var list = JsonConvert.DeserializeObject<List<ApiMyTaxClient>>(response.Content);
                                                                             // The Total-Items header carries the count across
                                                                             // all pages. If the header is missing or is not a
                                                                             // whole number, TryParse fails and TotalItems keeps
                                                                             // its default. Example: a header value of "250" with
                                                                             // top 50 gives 50 clients in the list and TotalItems
                                                                             // 250.
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientsResponse
                                                                             {
                                                                                 ApiMyTaxClients = list
                                                                             };

                                                                             // get complete list count from header info (if available)
                                                                             if (int.TryParse(((IEnumerable<HeaderParameter>)response.Headers).FirstOrDefault(h => h.Name == "Total-Items")?.Value?.ToString(),
                                                                                              out int totalItems))
                                                                             {
                                                                                 ((MyTaxConnectIncomeGetClientsResponse)iApiResponse.ResponseForStatus).TotalItems = totalItems;
                                                                             }
                                                                         });
        }

        /// <summary>
        /// Reads a single client by id. It follows the same request path as the list call, with no
        /// query parameters and an object body instead of an array.
        /// </summary>
        public async Task<IApiResponse> GetClientAsync(string accessToken, string clientId)
        {
            _log.Info($"GetClientAsync( clientId: '{clientId}' )");

            // Replace swaps every occurrence of the placeholder for the id exactly as passed.
            var url = GET_CLIENT_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxClient>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientResponse
                                                                             {
                                                                                 ApiMyTaxClient = value
                                                                             };
                                                                         });
        }

        /// <summary>
        /// Blocking form of GetClientTaxYearsAsync. Execute waits on the calling thread, and the
        /// request and parsing are otherwise identical.
        /// </summary>
        public IApiResponse GetClientTaxYears(string accessToken, string clientId)
        {
            _log.Info($"GetClientTaxYearsAsync( clientId: '{clientId}' )");

            // Reading and creating tax years use the same path. Only the HTTP method differs, so
            // this template serves the GET as well.
            var url = POST_CLIENT_TAX_YEARS.Replace(CLIENT_ID_REPLACEMENT, clientId);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = _client.Execute(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             // The body becomes the tax-years model and is
                                                                             // wrapped in the same response type that the async
                                                                             // form returns.
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxClientTaxYears>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientTaxYearsResponse
                                                                             {
                                                                                 ApiMyTaxClientTaxYears = value
                                                                             };
                                                                         });
        }

        /// <summary>
        /// Async form of the tax-year read. It awaits ExecuteAsync instead of blocking.
        /// </summary>
        public async Task<IApiResponse> GetClientTaxYearsAsync(string accessToken, string clientId)
        {
            _log.Info($"GetClientTaxYearsAsync( clientId: '{clientId}' )");

            var url = POST_CLIENT_TAX_YEARS.Replace(CLIENT_ID_REPLACEMENT, clientId);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxClientTaxYears>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientTaxYearsResponse
                                                                             {
                                                                                 ApiMyTaxClientTaxYears = value
                                                                             };
                                                                         });
        }

        /// <summary>
        /// Creates a tax year for a client. taxYear must parse as an integer: a value such as "abc"
        /// makes int.Parse throw a FormatException after the request object is built but before it
        /// is executed.
        /// </summary>
        public async Task<IApiResponse> PostClientTaxYearAsync(string accessToken, string clientId, string taxYear)
        {
            // DATEV sample code: https://apps.datev.de/developer-support/document/sample-examples/2254386

            _log.Info($"PostClientTaxYearAsync( clientId: '{clientId}', taxYear: '{taxYear}' )");

            var url = POST_CLIENT_TAX_YEARS.Replace(CLIENT_ID_REPLACEMENT, clientId);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Post, _apiRequestBase.DatevApiClientId, accessToken);

            // Declares a JSON body and accepts any response type.
            request.AddHeader("content-type", "application/json");
            request.AddHeader("accept", "*/*");

            // The year is converted to a number and wrapped in MyTaxConnectIncomePostTaxYear, so
            // that model's serialization decides the JSON shape of the body.
            var requestBody = JsonConvert.SerializeObject(new MyTaxConnectIncomePostTaxYear(int.Parse(taxYear)));
            request.AddParameter("application/json", requestBody, ParameterType.RequestBody);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            // Unlike the other methods, this one uses the generic HandleResponse with a single
            // status mapping. Only a 201 Created response runs the deserializing delegate, and
            // HandleResponse decides what happens for any other status.
            return _apiRequestBase.HandleResponse(response,
                                                  new List<ResponseDelegateForStatus>
                                                  {
                                                      new ResponseDelegateForStatus(HttpStatusCode.Created,
                                                                                    delegate (string content, ref IApiResponse iApiResponse)
                                                                                    {
                                                                                        // The body of the 201 response is read as the same
                                                                                        // tax-years model that the GET calls return.
                                                                                        var value = JsonConvert.DeserializeObject<ApiMyTaxClientTaxYears>(response.Content);
                                                                                        iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientTaxYearsResponse
                                                                                        {
                                                                                            ApiMyTaxClientTaxYears = value
                                                                                        };
                                                                                    })
                                                  });
        }

        /// <summary>
        /// Blocking read of a tax year's folders. Both placeholders are filled by text replacement,
        /// so taxYear is not checked to be numeric here, unlike in PostClientTaxYearAsync.
        /// </summary>
        public IApiResponse GetClientTaxYearFolders(string accessToken, string clientId, string taxYear)
        {
            _log.Info($"GetClientTaxYearFolders( clientId: '{clientId}' )");

            var url = GET_CLIENT_TAX_YEAR_FOLDERS.Replace(CLIENT_ID_REPLACEMENT, clientId)
                                                 .Replace(YEAR_REPLACEMENT, taxYear);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            // Asks the service for German-language content in the folder response.
            request.AddHeader("Accept-Language", "de");

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = _client.Execute(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             // The folder body is deserialized into
                                                                             // ApiMyTaxClientTaxYearFolder and wrapped in the
                                                                             // folders response type.
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxClientTaxYearFolder>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientTaxYearFoldersResponse
                                                                             {
                                                                                 ApiMyTaxClientTaxYearFolders = value
                                                                             };
                                                                         });
        }

        /// <summary>
        /// Async form of the folder read. The request, the header and the parsing match the
        /// blocking version.
        /// </summary>
        public async Task<IApiResponse> GetClientTaxYearFoldersAsync(string accessToken, string clientId, string taxYear)
        {
            _log.Info($"GetClientTaxYearFoldersAsync( clientId: '{clientId}' )");

            var url = GET_CLIENT_TAX_YEAR_FOLDERS.Replace(CLIENT_ID_REPLACEMENT, clientId)
                                                 .Replace(YEAR_REPLACEMENT, taxYear);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Get, _apiRequestBase.DatevApiClientId, accessToken);

            request.AddHeader("Accept-Language", "de");

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxClientTaxYearFolder>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomeGetClientTaxYearFoldersResponse
                                                                             {
                                                                                 ApiMyTaxClientTaxYearFolders = value
                                                                             };
                                                                         });
        }

        /// <summary>
        /// Uploads a local file into a folder. It checks that the file exists and is within the
        /// size limit, maps its extension to a MIME type, then sends a multipart request with a
        /// JSON metadata part and the file part. Each check that fails throws before the request is
        /// executed.
        /// </summary>
        public async Task<IApiResponse> PostDocument(string accessToken, string clientId, string taxYear, string folderId, string file)
        {
            // DATEV sample code: https://apps.datev.de/developer-support/document/sample-examples/2254386
            // Implementing examples: https://restsharp.dev/usage.html#upload-file-s
            // Implementing examples: https://github.com/restsharp/RestSharp/wiki/Uploading-files-with-RestSharp

            _log.Info($"PostDocument( clientId: '{clientId}', taxYear: '{taxYear}', folderId: '{folderId}', file: '{file}' )");

            // All three placeholders are replaced, in the order client, year, folder. Each value
            // is inserted as given.
            var url = POST_DOCUMENT.Replace(CLIENT_ID_REPLACEMENT, clientId)
                                   .Replace(YEAR_REPLACEMENT, taxYear)
                                   .Replace(FOLDER_REPLACEMENT, folderId);

            var request = _restSharpHelper.CreateDatevRestRequest(url, Method.Post, _apiRequestBase.DatevApiClientId, accessToken);
            // Logs the target as the base URL joined directly to the resource path, before the
            // request helper's own log entry.
            _log.Debug($"Request: '{request.Method} {_client.Options.BaseUrl}{request.Resource}'");

            // This header goes with AlwaysMultipartFormData below, which forces the form encoding.
            request.AddHeader("Content-Type", "multipart/form-data");
            request.AddHeader("accept", "*/*");

            // check maximum file size (100 MB)
            // https://help.datev.de/hc/de/articles/360020771478-Dateiablage-Upload
            if (!_fileWrapper.Exists(file)) { throw new FileNotFoundException($"file to upload not found: {file}"); }
            // The limit is 100,000,000 bytes, that is decimal megabytes. A file of exactly that
            // size passes, while a file of 104,857,600 bytes (100 MiB) is rejected.
            if (_fileInfoWrapper.Construct(file).Length > 100000000) { throw new Exception($"maximum file size (100 MB) exceeded - bytes: {_fileInfoWrapper.Construct(file).Length}"); }

            // add document mime types: https://www.iana.org/assignments/media-types/media-types.xhtml
            List<PostDocumentFileType> fileTypes = // mime types: https://www.iana.org/assignments/media-types/media-types.xhtml
            [
                new PostDocumentFileType(PostDocumentFileTypeName.Pdf, ".pdf", "application/pdf"),
#pragma warning disable format // @formatter:off
            new PostDocumentFileType(PostDocumentFileTypeName.Tif, [".tif", ".tiff"], "image/tiff"),
            new PostDocumentFileType(PostDocumentFileTypeName.Jpg, [".jpg", ".jpeg"], "image/jpeg"),
            new PostDocumentFileType(PostDocumentFileTypeName.Png, ".png", "image/png"),
            new PostDocumentFileType(PostDocumentFileTypeName.Txt, ".txt", "text/plain"),
            new PostDocumentFileType(PostDocumentFileTypeName.Csv, ".csv", "text/csv"),
#pragma warning restore format // @formatter:on
                new PostDocumentFileType(PostDocumentFileTypeName.Docx, ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document"),
                new PostDocumentFileType(PostDocumentFileTypeName.Xlsx, ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet")
            ];

            // The extension is lowercased so that matching ignores case. For example, "Scan.JPEG"
            // gives ".jpeg", which finds the Jpg entry and sends image/jpeg. A file with no
            // extension gives an empty string and matches nothing.
            var extension = Path.GetExtension(file).ToLower();
            // Takes the first entry whose extension set contains the extension. No extension
            // appears in more than one entry, so the order of the list does not change the result.
            var fileType = fileTypes.FirstOrDefault(e => e.Extensions.Contains(extension));
            // Any extension outside the list, for example .zip, ends the upload here with an
            // exception.
            if (fileType == null) { throw new Exception("file type for upload not found"); }

            var mimeType = fileType.MimeType;

            // Forces multipart encoding so that the metadata and the file travel together in one
            // form body.
            request.AlwaysMultipartFormData = true;

            // Fixed metadata with a constant source value and an empty note. It is the same for
            // every upload.
            var body = "{\"source\" : \"evdanor.\", \"note\" : \"\"}";
            // The metadata JSON is attached under the name "document".
            request.AddParameter("document", body, ParameterType.RequestBody);

            // The file is attached by path under the form name "file", with the MIME type resolved
            // above.
            request.AddFile("file", file, mimeType);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            return _apiRequestBase.HandleMyTaxIncomeTaxDocumentsResponse(response,
                                                                         delegate (string content, ref IApiResponse iApiResponse)
                                                                         {
                                                                             // The response body describes the uploaded document
                                                                             // and is wrapped in
                                                                             // MyTaxConnectIncomePostDocumentResponse.
                                                                             var value = JsonConvert.DeserializeObject<ApiMyTaxDocument>(response.Content);
                                                                             iApiResponse.ResponseForStatus = new MyTaxConnectIncomePostDocumentResponse
                                                                             {
                                                                                 ApiMyTaxDocument = value
                                                                             };
                                                                         });
        }
    }
}
