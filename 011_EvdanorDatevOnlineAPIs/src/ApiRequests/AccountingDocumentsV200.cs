/*
 * Wraps the accounting-documents part of the DATEV online APIs: it lists clients, reads one client
 * and its document types, uploads a single document, replaces a document, and uploads several
 * files as one stapled document. The constructor builds one REST client from the subdomain and
 * version constants, and every call reuses that client. Each public method follows the same
 * pipeline: fill a route template, build an authenticated request through the helper, log it,
 * execute it, log the response, and copy status fields into a DatevApiResponse. A status-specific
 * model is then attached only when the body is non-empty and the status has a switch arm that
 * assigns one. Any status or body the switch does not handle still returns a result carrying the
 * raw status and error message.
 */
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments.V200;
using Evdanor.Datev.OnlineAPIs.Models.Response;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V1;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev;
using System.Net;
using ApiResponse401 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse401;
using ApiResponse403 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse403;
using ApiResponse404 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse404;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    /// <summary>
    /// Implements IAccountingDocuments on top of ApiRequestBase, which supplies _log,
    /// _restSharpHelper, _apiRequestsHelper, DatevApiClientId, LogResponseResult and the
    /// placeholder replacement constants used below.
    /// </summary>
    internal class AccountingDocumentsV200 : ApiRequestBase, IAccountingDocuments
    {
        // https://developer.datev.de/docs/services/66c7e60fb957730c50f05a17/operations/get_accounting-documents_v2_clients
        private const string DATEV_API_SUBDOMAIN = "accounting-documents";
        /// <summary>
        /// The version segment is part of the base URL, so the endpoint templates start after it
        /// and must not repeat it.
        /// </summary>
        private const string DATEV_API_VERSION = "/v2";
        /// <summary>
        /// Relative routes; any {CLIENT-ID} or {DOCUMENT-ID} token is filled in per call with
        /// string.Replace before the request is built.
        /// </summary>
        private const string GET_CLIENTS_ENDPOINT = "/clients";
        private const string GET_CLIENT_ENDPOINT = "/clients/{CLIENT-ID}";
        private const string GET_CLIENT_DOCUMENT_TYPES_ENDPOINT = "/clients/{CLIENT-ID}/document-types";
        private const string POST_CLIENT_DOCUMENTS = "/clients/{CLIENT-ID}/documents";
        /// <summary>
        /// Holds two tokens, so PutClientDocumentsAsync chains two Replace calls to fill it.
        /// </summary>
        private const string PUT_CLIENT_DOCUMENTS = "/clients/{CLIENT-ID}/documents/{DOCUMENT-ID}";
        private const string PUT_CLIENT_DOCUMENTS_STAPLED = "/clients/{CLIENT-ID}/documents/stapled";

        /// <summary>
        /// Kept only to compute the base URL in Init; the constructor rejects null so Init can
        /// dereference it.
        /// </summary>
        private readonly IApiRequestBase _apiRequestBase;
        /// <summary>
        /// Created once in Init and shared by every request method, so all calls go to the same
        /// base URL for the object's lifetime.
        /// </summary>
        private IRestClient _client;

        /// <summary>
        /// The base constructor runs first and provides the helpers; a null apiRequestBase throws
        /// before any client is created.
        /// </summary>
        public AccountingDocumentsV200(ILogger logger, IRestSharpHelper restSharpHelper, IApiRequestBase apiRequestBase, IDatevApiAppCredentials datevApiAppCredentials)
            : base(logger, restSharpHelper, datevApiAppCredentials)
        {
            // Must be assigned before Init, because Init reads _apiRequestBase to build the base
            // URL; swapping the two lines would dereference null.
            _apiRequestBase = apiRequestBase != null ? apiRequestBase : throw new Exception("IApiRequestBase not initialized!");

            Init();
        }

        private void Init()
        {
            // The resulting client carries the base URL, and each request supplies only its
            // relative route, so BuildUri in the methods below logs the combined address.
            _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(DATEV_API_SUBDOMAIN, DATEV_API_VERSION));
        }

        /// <summary>
        /// Lists the clients available to the token. A 200 with a body yields GetClientsResponse,
        /// and 401, 403, 404 and 503 with a body yield their empty marker models. Any other status,
        /// or an empty body, leaves ResponseForStatus unassigned.
        /// </summary>
        public async Task<IDatevApiResponse?> GetClientsAsync(string accessToken)
        {
            _log.Info($"{nameof(GetClientsAsync)}()");

            // The helper receives the app's client id and the caller's access token, so the method
            // itself adds no headers.
            var request = _restSharpHelper.CreateDatevRestRequest(GET_CLIENTS_ENDPOINT, Method.Get, DatevApiClientId, accessToken);
            // BuildUri combines the client's base URL with the request route, giving the full
            // address for the log entry.
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            // Populated before looking at the body, so the caller gets status code, success flag
            // and transport error text even when nothing can be deserialized.
            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };

            // Guards every deserialization. For example, a 200 with an empty body skips the
            // switch, logs a warning and returns IsSuccessful true with no ResponseForStatus.
            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // The body is expected to be a JSON array; a JSON null body gives a null
                        // ApiClients list inside a non-null GetClientsResponse.
                        var apiClientsResult = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DatevApiClient>>(response.Content);
                        result.ResponseForStatus = new GetClientsResponse { ApiClients = apiClientsResult };
                        break;
                    // ApiResponse401 resolves to the AccountingDocuments model through the using
                    // alias at the top, not to the AccountingClients type with the same name.
                    case HttpStatusCode.Unauthorized:
                        var deserializeResult401 = Newtonsoft.Json.JsonConvert.DeserializeObject<RequestIdResponse401>(response.Content);
                        result.ResponseForStatus = new ApiResponse401();
                        break;
                    case HttpStatusCode.Forbidden:
                        result.ResponseForStatus = new ApiResponse403();
                        break;
                    case HttpStatusCode.NotFound:
                        var deserializeResult404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
                        result.ResponseForStatus = new ApiResponse404();
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        result.ResponseForStatus = new ApiResponse503();
                        break;
                }
            }
            else
            {
                // Covers every status, including errors, whose body is empty or null;
                // ResponseForStatus then stays unassigned.
                _log.Warn("response.Content is empty");
            }

            // Runs on every path after the switch, so the final outcome is logged whether or not a
            // model was attached.
            LogResponseResult(response);

            // The result is always a constructed object on this path, even though the signature
            // allows null.
            return result;
        }

        /// <summary>
        /// Reads a single client by id. The statuses 200, 400, 403, 404 and 503 attach a model when
        /// a body is present; 401, 402 and any other status leave ResponseForStatus unassigned.
        /// </summary>
        public async Task<IDatevApiResponse?> GetClientAsync(string accessToken, string clientId)
        {
            _log.Info($"{nameof(GetClientAsync)}( clientId: '{clientId}' )");

            // Replace substitutes clientId into the template; an empty clientId removes the token
            // and changes the route to the client list path shape.
            var requestUri = GET_CLIENT_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId);
            var request = _restSharpHelper.CreateDatevRestRequest(requestUri, Method.Get, DatevApiClientId, accessToken);
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };

            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // A single object, not an array, is expected here, unlike GetClientsAsync.
                        var apiClientsResult = Newtonsoft.Json.JsonConvert.DeserializeObject<AccoutingDocumentsV200Client>(response.Content);
                        result.ResponseForStatus = new GetClientResponse { ApiClient = apiClientsResult };
                        break;
                    case HttpStatusCode.BadRequest:
                        // The 400 body is parsed with the AccountingClients V2 model, and the
                        // result is set to an ApiResponse400 instance. Callers that check the
                        // result type for this status will see 400.
                        var deserializeResult400 = Newtonsoft.Json.JsonConvert.DeserializeObject<Models.Response.AccountingClients.V2.ApiResponse400>(response.Content);
                        result.ResponseForStatus = new ApiResponse400();
                        break;
                    // This arm and the 402 arm below attach no model, so a caller sees only
                    // StatusCode and StatusDescription for them.
                    case HttpStatusCode.Unauthorized:
                        break;
                    case HttpStatusCode.Forbidden:
                        result.ResponseForStatus = new ApiResponse403();
                        break;
                    case HttpStatusCode.NotFound:
                        var deserializeResult404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
                        result.ResponseForStatus = new ApiResponse404();
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        result.ResponseForStatus = new ApiResponse503();
                        break;
                    case HttpStatusCode.PaymentRequired:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _log.Warn("response.Content is empty");
            }

            LogResponseResult(response);

            return result;
        }

        /// <summary>
        /// GET /v2/clients/{CLIENT-ID}/document-types
        /// </summary>
        public async Task<IDatevApiResponse?> GetClientDocumentTypesAsync(string accessToken, string clientId)
        {
            // Returns the document types configured for one client. A 200 yields
            // GetDocumentTypesResponse, 403 is logged with its body and mapped, and 404 is mapped.
            // Any other status, 503 included, attaches nothing.
            _log.Info($"{nameof(GetClientDocumentTypesAsync)}( clientId: '{clientId}' )");

            // The route ends in /document-types after the client id, matching the summary above
            // once the token is replaced.
            var requestUri = GET_CLIENT_DOCUMENT_TYPES_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId);
            var request = _restSharpHelper.CreateDatevRestRequest(requestUri, Method.Get, DatevApiClientId, accessToken);
            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };

            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    case HttpStatusCode.OK:
                        var clientDocumentTypes = Newtonsoft.Json.JsonConvert.DeserializeObject<List<DatevApiDocumentType>>(response.Content);
                        result.ResponseForStatus = new GetDocumentTypesResponse { DocumentTypes = clientDocumentTypes };
                        break;
                    case HttpStatusCode.Forbidden:
                        // The raw body is written to the error log here only, so the 403 details
                        // are kept even though the returned ApiResponse403 carries none.
                        _log.Error($"Error 403 - content: '{response.Content}'");
                        result.ResponseForStatus = new ApiResponse403();
                        break;
                    case HttpStatusCode.NotFound:
                        var deserializeResult404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
                        result.ResponseForStatus = new ApiResponse404();
                        break;
                    // With no assignment, a 503 with a body produces the same result shape as an
                    // unhandled status.
                    case HttpStatusCode.ServiceUnavailable:
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _log.Warn("response.Content is empty");
            }

            LogResponseResult(response);

            return result;
        }

        /// <summary>
        /// Uploads one file with metadata as multipart form data. file is passed to AddFile as a
        /// path, so it must name a readable file on the local machine. Success is mapped only for
        /// 201 Created; 400, 403, 404 and 503 copy the Errors list from the body into a fresh
        /// model.
        /// </summary>
        public async Task<IDatevApiResponse?> PostClientDocumentsAsync(string accessToken, string clientId, string file, DatevApiDocumentMetaData metaData)
        {
            _log.Info($"{nameof(PostClientDocumentsAsync)}( clientId: '{clientId}' )");

            var requestUri = POST_CLIENT_DOCUMENTS.Replace(CLIENT_ID_REPLACEMENT, clientId);
            var request = _restSharpHelper.CreateDatevRestRequest(requestUri, Method.Post, DatevApiClientId, accessToken);
            // Forces a multipart body even though the metadata is added as a body parameter, so
            // the file and metadata travel as separate parts.
            request.AlwaysMultipartFormData = true;
            // Metadata is serialized with Newtonsoft.Json at call time, so null members follow
            // that serializer's default settings.
            request.AddParameter("metadata", Newtonsoft.Json.JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);
            // The form field name file is what the endpoint expects for the uploaded content; the
            // stapled method uses files instead.
            request.AddFile("file", file);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };

            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    // Only 201 maps to a document response; a 200 would fall through to default
                    // and attach nothing.
                    case HttpStatusCode.Created:
                        var postDocumentResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
                        result.ResponseForStatus = new AccountingDocumentsPostDocumentResponse { DocumentResponse = postDocumentResponse };
                        break;
                    case HttpStatusCode.BadRequest:
                        var apiResponse400 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse400>(response.Content);
                        // The null-conditional keeps a body of JSON null from throwing: Errors
                        // becomes null and the ApiResponse400 is still attached.
                        result.ResponseForStatus = new ApiResponse400() { Errors = apiResponse400?.Errors };
                        break;
                    case HttpStatusCode.Forbidden:
                        var apiResponse403 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
                        result.ResponseForStatus = new ApiResponse403() { Errors = apiResponse403?.Errors };
                        break;
                    case HttpStatusCode.NotFound:
                        var apiResponse404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
                        result.ResponseForStatus = new ApiResponse404() { Errors = apiResponse404?.Errors };
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        var apiResponse503 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
                        result.ResponseForStatus = new ApiResponse503() { Errors = apiResponse503?.Errors };
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _log.Warn("response.Content is empty");
            }

            LogResponseResult(response);

            return result;
        }

        /// <summary>
        /// Replaces an existing document's content and metadata through PUT. The multipart request
        /// is built the same way as in PostClientDocumentsAsync, and the outcome is mapped the same
        /// way, with a 409 Conflict arm added.
        /// </summary>
        public async Task<IDatevApiResponse?> PutClientDocumentsAsync(string accessToken, string clientId, string documentId, string file, DatevApiDocumentMetaData metaData)
        {
            _log.Info($"{nameof(PutClientDocumentsAsync)}( clientId: '{clientId}' )");

            // Both tokens are replaced in order; documentId goes into the route as given, without
            // any encoding step in this method.
            var requestUri = PUT_CLIENT_DOCUMENTS.Replace(CLIENT_ID_REPLACEMENT, clientId).Replace(DOCUMENT_ID_REPLACEMENT, documentId);
            var request = _restSharpHelper.CreateDatevRestRequest(requestUri, Method.Put, DatevApiClientId, accessToken);
            request.AlwaysMultipartFormData = true;
            request.AddParameter("metadata", Newtonsoft.Json.JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);
            request.AddFile("file", file);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };

            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    // Success is again mapped only for 201 and reuses the POST response model, so
                    // callers handle create and replace results with the same type.
                    case HttpStatusCode.Created:
                        var postDocumentResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
                        result.ResponseForStatus = new AccountingDocumentsPostDocumentResponse { DocumentResponse = postDocumentResponse };
                        break;
                    case HttpStatusCode.BadRequest:
                        var apiResponse400 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse400>(response.Content);
                        result.ResponseForStatus = new ApiResponse400() { Errors = apiResponse400?.Errors };
                        break;
                    case HttpStatusCode.Forbidden:
                        var apiResponse403 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
                        result.ResponseForStatus = new ApiResponse403() { Errors = apiResponse403?.Errors };
                        break;
                    case HttpStatusCode.NotFound:
                        var apiResponse404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
                        result.ResponseForStatus = new ApiResponse404() { Errors = apiResponse404?.Errors };
                        break;
                    // Only this method maps 409; its Errors are copied like the other error arms.
                    case HttpStatusCode.Conflict:
                        var apiResponse409 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse409>(response.Content);
                        result.ResponseForStatus = new ApiResponse409() { Errors = apiResponse409?.Errors };
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        var apiResponse503 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
                        result.ResponseForStatus = new ApiResponse503() { Errors = apiResponse503?.Errors };
                        break;
                    default:
                        break;
                }
            }
            else
            {
                _log.Warn("response.Content is empty");
            }

            LogResponseResult(response);

            return result;
        }

        /// <summary>
        /// Sends several files in one PUT so they are combined into one stapled document, with a
        /// single metadata part for all of them. Error bodies for 400 and 404 use the
        /// ApiErrorResponse shape wrapped in ApiResponseError, while 403 and 503 keep the
        /// Errors-list models.
        /// </summary>
        public async Task<IDatevApiResponse?> PutClientDocumentsStapledAsync(string accessToken, string clientId, List<string> files, DatevApiDocumentMetaData metaData)
        {
            // files.Count is read before any request is built, so a null list throws here and
            // nothing is sent.
            _log.Info($"{nameof(PutClientDocumentsStapledAsync)}( clientId: '{clientId}', files.Count: {files.Count} )");

            var requestUri = PUT_CLIENT_DOCUMENTS_STAPLED.Replace(CLIENT_ID_REPLACEMENT, clientId);
            var request = _restSharpHelper.CreateDatevRestRequest(requestUri, Method.Put, DatevApiClientId, accessToken);
            request.AlwaysMultipartFormData = true;
            request.AddParameter("metadata", Newtonsoft.Json.JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);

            // Every path is added under the same field name, so three paths give three parts all
            // named files, plus the metadata part. An empty list sends the metadata alone.
            foreach (var file in files)
            {
                request.AddFile("files", file);
            }

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), logHeadersAndParams: true);

            var response = await _client.ExecuteAsync(request);
            _apiRequestsHelper.LogResponse(response, logHeadersAndParams: true);

            var result = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            // Falls back to the exception text when RestSharp gives no ErrorMessage. For example,
            // a null ErrorMessage with an ErrorException whose Message is "timeout" yields
            // "timeout", and with no exception the field stays null.
            if (string.IsNullOrEmpty(result.ErrorMessage)) result.ErrorMessage = response.ErrorException?.Message;

            if (!string.IsNullOrEmpty(response.Content))
            {
                switch (response.StatusCode)
                {
                    // Uses the same response model as the single-document upload, so callers read
                    // the stapled document's result the same way.
                    case HttpStatusCode.Created:
                        var postDocumentResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
                        result.ResponseForStatus = new AccountingDocumentsPostDocumentResponse { DocumentResponse = postDocumentResponse };
                        break;
                    case HttpStatusCode.BadRequest:
                        // 400 The document was not created (e.g. due to incorrect parameters).
                        var deserializeResult400 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiErrorResponse>(response.Content);
                        // Unlike the other upload methods, the parsed error object is stored whole
                        // as Error rather than copied into an Errors list.
                        result.ResponseForStatus = new ApiResponseError { Error = deserializeResult400 };
                        break;
                    case HttpStatusCode.Forbidden:
                        var deserializeResult403 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
                        result.ResponseForStatus = new ApiResponse403() { Errors = deserializeResult403?.Errors };
                        break;
                    case HttpStatusCode.NotFound:
                        // 404 The client did not exist.
                        var deserializeResult404 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiErrorResponse>(response.Content);
                        // Same shape as the 400 arm, so callers checking for ApiResponseError
                        // handle both statuses with one branch.
                        result.ResponseForStatus = new ApiResponseError { Error = deserializeResult404 };
                        break;
                    case HttpStatusCode.ServiceUnavailable:
                        var deserializeResult503 = Newtonsoft.Json.JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
                        result.ResponseForStatus = new ApiResponse503() { Errors = deserializeResult503?.Errors };
                        break;
                    default:
                        // Statuses without an arm, such as 409 or 200, leave ResponseForStatus
                        // unassigned even when a body is present.
                        break;
                }
            }
            else
            {
                _log.Warn("response.Content is empty");
            }

            // Logged after ErrorMessage may already have been filled from the exception, but that
            // call is passed the raw response, not result.
            LogResponseResult(response);

            return result;
        }
    }
}
