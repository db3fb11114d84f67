/*
 * Calls the remote my-tax REST endpoints to list clients, read one client and its document
 * categories, upload a document with metadata, and ask which uploaded documents are still
 * incomplete. One RestSharp client, created in the constructor from the base URL that the base
 * class supplies, is shared by every call. Each public method fills an endpoint template, adds
 * bearer-token and accept headers, and awaits the call. It then copies the HTTP outcome into a
 * DatevApiResponse and deserializes the body into a model chosen by status code. The upload
 * answers with document ids, and the incomplete-documents query takes ids of that type and reports
 * a wait in seconds before asking again.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.MyTax;
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Logging.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Datev.OnlineAPIs.Models.Response;
using IDatevApiResponse = Evdanor.Datev.OnlineAPIs.Interfaces.Internal.IDatevApiResponse;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    /// <summary>
    /// Marked obsolete, so the compiler warns wherever this implementation is referenced; it still
    /// fulfils IMyTaxDocuments through the base class helpers.
    /// </summary>
    [System.Obsolete("deprecated from 04/2024")]
    class MyTaxDocumentsV110 : ApiRequestBase, IMyTaxDocuments
    {
        const string MYTAX_ENDPOINT = "/my-tax/v1.1/";
        /// <summary>
        /// Templates are filled by plain string replacement of the base class placeholders. The
        /// clientId is inserted verbatim, so it must already be usable as a path segment.
        /// </summary>
        const string CLIENTS_ENDPOINT = "/my-tax/v1.1/clients";
        const string CLIENT_ENDPOINT = "/my-tax/v1.1/clients/{CLIENT-ID}";
        const string CLIENT_CATEGORIES_ENDPOINT = "/my-tax/v1.1/clients/{CLIENT-ID}/categories?year={YEAR}";
        const string CLIENT_DOCUMENTS_ENDPOINT = "/my-tax/v1.1/clients/{CLIENT-ID}/documents";
        const string CLIENT_DOCUMENTS_QUERY_ENDPOINT = "/my-tax/v1.1/clients/{CLIENT-ID}/documents/query-incomplete";

        const int RETRY_AFTER_HEADER_DEFAULT_VALUE = 2; //in seconds

        /// <summary>
        /// Created once by Init and reused by every request method; all endpoint templates are
        /// relative paths resolved against this client's base URL.
        /// </summary>
        private IRestClient _client;

        /// <summary>
        /// Init runs here, so _client exists before any public method can be called on a
        /// constructed instance.
        /// </summary>
        public MyTaxDocumentsV110(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
        {
            Init();
        }

        void Init()
        {
            // The base URL comes from GetBaseUrl with the V2 base constant; the endpoint constants
            // add the my-tax version path on top of it.
            _client = _restSharpHelper.CreateRestClient(GetBaseUrl(DATEV_API_BASE_URL_V2));
        }
        /// <summary>
        /// Returns the client list on 200. Handled error bodies are 400, 401, 403 and 500; any
        /// other status, such as 404 or 406, leaves ResponseForStatus unassigned by this method,
        /// and callers must then rely on StatusCode and ErrorMessage.
        /// </summary>
        public async Task<IDatevApiResponse> GetClientsAsync(string accessToken)
        {
            _log.Info($"GetClientsAsync()");

            RestSharp.RestRequest request = new RestSharp.RestRequest(CLIENTS_ENDPOINT, Method.Get);
            request.AddHeader("X-Datev-Client-Id", DatevApiClientId);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json;charset=utf-8");

            var response = await _client.ExecuteAsync(request);

            // The raw outcome is copied before the switch so callers get status, description,
            // success flag and error text even when no case below matches, for example when no
            // HTTP response arrived at all.
            IDatevApiResponse datevApiResponse = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            // Each case deserializes the body into the model for that status, so the runtime type
            // of ResponseForStatus tells the caller which branch ran.
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    {
                        // The array-like body is wrapped in MyTaxApiGetClients so that the success
                        // result has its own response type next to the error models.
                        var deserializedResponse = JsonConvert.DeserializeObject<ApiClients> (response.Content);
                        datevApiResponse.ResponseForStatus = new MyTaxApiGetClients() { Clients = deserializedResponse };
                        break;
                    }

                case System.Net.HttpStatusCode.BadRequest:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse400>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Unauthorized:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse401>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Forbidden:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse403>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.InternalServerError:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse500>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }
            }
            // Logging happens only after deserialization, so an exception from JsonConvert on a
            // malformed body propagates before anything is logged here.
            LogResponseResult(response);
            return datevApiResponse;
        }

        /// <summary>
        /// Reads a single client by id. Unlike the list call, 406 Not Acceptable is mapped to its
        /// own error model; other unlisted codes leave ResponseForStatus unassigned.
        /// </summary>
        public async Task<IDatevApiResponse> GetClientAsync(string accessToken, string clientId)
        {
            _log.Info($"GetClientAsync( clientId: '{clientId}')");


            RestSharp.RestRequest request = new RestSharp.RestRequest(CLIENT_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId), Method.Get);
            request.AddHeader("X-Datev-Client-Id", DatevApiClientId);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json;charset=utf-8");

            var response = await _client.ExecuteAsync(request);

            IDatevApiResponse datevApiResponse = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    {
                        // On 200 the body is one client object, wrapped in MyTaxApiGetClient.
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.MyTax.ApiClient>(response.Content);
                        datevApiResponse.ResponseForStatus = new MyTaxApiGetClient() { Client = deserializedResponse };
                        break;
                    }

                case System.Net.HttpStatusCode.BadRequest:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse400>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Unauthorized:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse401>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Forbidden:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse403>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                // 406 gets its own model here; GetClientsAsync has no such case.
                case System.Net.HttpStatusCode.NotAcceptable:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse406>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.InternalServerError:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse500>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }
            }
            LogResponseResult(response);
            return datevApiResponse;
        }

        /// <summary>
        /// Fetches the document categories of a client, optionally for a single year. For example,
        /// clientId "abc" and year 2023 give ".../clients/abc/categories?year=2023". Year 0 is
        /// still sent as "?year=0"; only a strictly negative year drops the query.
        /// </summary>
        public async Task<IDatevApiResponse> GetClientCategoriesAsync(string accessToken, string clientId, int year)
        {
            _log.Info($"GetClientCategoriesAsync( clientId: '{clientId}', year: '{year}' )");

            // Built eagerly with both placeholders; the negative-year branch below discards this
            // value and rebuilds the path from the template.
            string endpoint = CLIENT_CATEGORIES_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId).Replace(YEAR_REPLACEMENT, year.ToString());
            if (year < 0)
            {
                // With a negative year the query is dropped: cutting the last 12 characters of the
                // template removes "?year=" and "{YEAR}" as well, which works only while
                // YEAR_REPLACEMENT is exactly "{YEAR}" (6 characters). Changing either placeholder
                // or the query text breaks this length.
                endpoint = CLIENT_CATEGORIES_ENDPOINT.Substring(0, CLIENT_CATEGORIES_ENDPOINT.Length - 12).Replace(CLIENT_ID_REPLACEMENT, clientId); //remove year query
            }
            RestSharp.RestRequest request = new RestSharp.RestRequest(endpoint, Method.Get);
            request.AddHeader("X-Datev-Client-Id", DatevApiClientId);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json;charset=utf-8");

            var response = await _client.ExecuteAsync(request);

            IDatevApiResponse datevApiResponse = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    {
                        // On 200 the category list is wrapped in MyTaxGetCategories so it can be
                        // told apart from the error models.
                        var deserializedResponse = JsonConvert.DeserializeObject<ApiCategories>(response.Content);
                        datevApiResponse.ResponseForStatus = new MyTaxGetCategories() 
                        { 
                            Categories = deserializedResponse
                        };
                        break;
                    }

                case System.Net.HttpStatusCode.BadRequest:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse400>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Unauthorized:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse401>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Forbidden:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse403>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.NotAcceptable:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse406>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.InternalServerError:
                    {

                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse500>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }
            }
            LogResponseResult(response);
            return datevApiResponse;
        }

        /// <summary>
        /// Uploads one local file plus JSON metadata for a client. The file must exist, or a
        /// FileNotFoundException is thrown before any request is sent. Success is 202 Accepted with
        /// document ids; a plain 200 matches no case and leaves ResponseForStatus unassigned.
        /// </summary>
        public async Task<IDatevApiResponse> PostDocumentsAsync(string accessToken, string clientId, IApiMetaData metaData, string file)
        {
            _log.Info($"PostDocumentsAsync()");

            RestSharp.RestRequest request = new RestSharp.RestRequest(CLIENT_DOCUMENTS_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId), Method.Post);

            // Logs the resolved upload path with the clientId already substituted, which helps
            // match log lines to a client.
            _log.Debug($"Endpoint: POST 'api.datev.de/platform/v2{CLIENT_DOCUMENTS_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId)}'");
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json;charset=utf-8");
            // The metadata is serialized with a default JsonSerializer, so only attributes on the
            // model types shape the JSON, not global settings.
            StringWriter sw = new StringWriter();
            JsonSerializer serializer = new JsonSerializer();
            serializer.Serialize(sw, metaData);
            string json = sw.ToString();

            _log.Debug("Processing file: '" + file + "'");
            if (File.Exists(file))
            {
                // Only a name ending in ".pdf" is sent as PDF; every other file, for example
                // "scan.jpg" or "scan.PDF", is labelled image/tiff, because EndsWith here is
                // case-sensitive.
                var contentType = file.EndsWith(".pdf") ? "application/pdf" : "image/tiff";
                // The file goes in a part named "document" and the serialized metadata in a
                // parameter named "metadata", both on the same request.
                request.AddFile("document", file, contentType);
                request.AddParameter("metadata", json, ParameterType.RequestBody);
            }
            else
            {
                throw new FileNotFoundException("file to upload not found: " + file);
            }

            var response = await _client.ExecuteAsync(request);

            IDatevApiResponse datevApiResponse = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            switch (response.StatusCode)
            {
                // 202 is the success case for an upload; PostDocumentsQueryIncomplete takes an
                // ApiDocumentIds, so these ids can be fed back to poll processing.
                case System.Net.HttpStatusCode.Accepted:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<ApiDocumentIds>(response.Content);
                        datevApiResponse.ResponseForStatus = new MyTaxApiPostDocumentResponse() { DocumentIds = deserializedResponse };
                        break;
                    }

                case System.Net.HttpStatusCode.BadRequest:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse400>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Unauthorized:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse401>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Forbidden:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse403>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.InternalServerError:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse500>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }
            }
            LogResponseResult(response);
            return datevApiResponse;
        }

        /// <summary>
        /// Posts a set of document ids and gets back the status of those documents that are still
        /// incomplete. On 200 it also works out how many seconds a caller should wait before asking
        /// again. 406 is not mapped here.
        /// </summary>
        public async Task<IDatevApiResponse> PostDocumentsQueryIncomplete(string accessToken, string clientId, Models.MyTax.ApiDocumentIds documentIds)
        {
            _log.Info($"PostDocumentsQueryIncomplete()");

            RestSharp.RestRequest request = new RestSharp.RestRequest(CLIENT_DOCUMENTS_QUERY_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId), Method.Post);
            request.AddHeader("X-Datev-Client-Id", DatevApiClientId);
            request.AddHeader("Content-Type", "application/json");
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("accept", "application/json");
            // The ids are sent as the JSON request body; Content-Type is set above to match.
            string json = JsonConvert.SerializeObject(documentIds);
            request.AddParameter("application/json", json ?? "", ParameterType.RequestBody);

            var response = await _client.ExecuteAsync(request);

            IDatevApiResponse datevApiResponse = new DatevApiResponse()
            {
                StatusCode = response.StatusCode,
                StatusDescription = response.StatusDescription,
                IsSuccessful = response.IsSuccessful,
                ErrorMessage = response.ErrorMessage
            };
            switch (response.StatusCode)
            {
                case System.Net.HttpStatusCode.OK:
                    {
                        ApiDocumentsStatus deserializedResponse = JsonConvert.DeserializeObject<Models.MyTax.ApiDocumentsStatus>(response.Content);
                        MyTaxApiPostQueryIncomplete  innerResponse = new Models.Response.MyTax.MyTaxApiPostQueryIncomplete 
                        { DocumentsStatus = deserializedResponse };
                        // The header name must match "Retry-After" exactly; if Headers itself is
                        // null, the null-conditional yields null and the default path below is
                        // taken.
                        var headerElem = response.Headers?.FirstOrDefault(h=> h.Name == "Retry-After");
                        // Without the header, the default of 2 seconds is used only while at least
                        // one document is still listed. For example, three incomplete documents
                        // give RetryAfterSeconds 2, while an empty list or a missing body leaves
                        // it unset.
                        if (headerElem== null)
                        {
                            if (innerResponse.DocumentsStatus!= null && innerResponse.DocumentsStatus.DocumentsStatus.Count > 0)
                                innerResponse.RetryAfterSeconds = RETRY_AFTER_HEADER_DEFAULT_VALUE;
                        }
                        else
                        {
                            // A present header is used only when it has a value and the body
                            // deserialized. The value must be a whole number of seconds for
                            // int.Parse: "5" gives RetryAfterSeconds 5.
                            if (!string.IsNullOrEmpty(headerElem.Value) && deserializedResponse != null)
                            {
                                int retryAfter = int.Parse(headerElem.Value);
                                _log.Info($"[DATEV-MYTAXES] QueryIncomplete setting to '{retryAfter}s (Default)'");
                                innerResponse.RetryAfterSeconds = retryAfter;
                            }
                        }

                        // The status list and the retry delay travel together in one
                        // MyTaxApiPostQueryIncomplete, so a caller can read both from
                        // ResponseForStatus.
                        datevApiResponse.ResponseForStatus = innerResponse;

                        break;
                    }

                case System.Net.HttpStatusCode.BadRequest:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse400>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Unauthorized:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse401>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.Forbidden:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse403>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }

                case System.Net.HttpStatusCode.InternalServerError:
                    {
                        var deserializedResponse = JsonConvert.DeserializeObject<Models.Response.MyTax.ApiResponse500>(response.Content);
                        datevApiResponse.ResponseForStatus = deserializedResponse;
                        break;
                    }
            }
            // Runs for every status, handled or not, once the result has been assembled.
            LogResponseResult(response);
            return datevApiResponse;
        }
    }
}
