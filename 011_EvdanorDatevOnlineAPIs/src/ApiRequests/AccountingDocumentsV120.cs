/*
 * Calls the DATEV accounting v1 endpoints to list clients, read a client's document types, upload
 * a document, replace a document and upload several files as one stapled document, and wraps each
 * HTTP result in an IDatevApiResponse. Every public method follows the same path: it builds a
 * RestSharp client on the base class's V2 base URL, adds a bearer token and a JSON accept header,
 * awaits the call, and copies status code, description, success flag and error message. Only when
 * the body is non-empty does it choose a typed result object by status code. The methods share no
 * state beyond the logger and REST helper held by the base class.
 */
#pragma warning disable 0169, 0414, 1591, CS8625, CS0108, CS8618, CS8600

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V1;
using Evdanor.Datev.OnlineAPIs.Models.Response;
using ApiResponse401 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse401;
using ApiResponse403 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse403;
using ApiResponse404 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse404;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
	/// <summary>
	/// Implements IAccountingDocuments on top of ApiRequestBase, which supplies _log,
	/// _restSharpHelper, the base URL, the placeholder tokens and LogResponseResult; because the
	/// class is marked obsolete, any code that uses it gets a compiler warning.
	/// </summary>
	[System.Obsolete("deprecated from 04/2024")]
	internal class AccountingDocumentsV120 : ApiRequestBase, IAccountingDocuments
    {
        // endpoints
        private const string GET_CLIENTS_ENDPOINT = "/accounting/v1/clients";
        /// <summary>
        /// The braced segment is a placeholder that the methods substitute through
        /// CLIENT_ID_REPLACEMENT, so this text has to match that token for the client id to reach
        /// the path.
        /// </summary>
        private const string GET_CLIENT_DOCUMENT_TYPES_ENDPOINT = "/accounting/v1/clients/{CLIENT-ID}/document-types";
        private const string POST_CLIENT_DOCUMENTS = "/accounting/v1/clients/{CLIENT-ID}/documents";
        /// <summary>
        /// Holds two placeholders, both of which must be replaced before the request is sent.
        /// </summary>
        private const string PUT_CLIENT_DOCUMENTS = "/accounting/v1/clients/{CLIENT-ID}/documents/{DOCUMENT-ID}";
        private const string PUT_CLIENT_DOCUMENTS_STAPLED = "/accounting/v1/clients/{CLIENT-ID}/documents/stapled";

        /// <summary>
        /// The logger and helper go straight to the base class and become the _log and
        /// _restSharpHelper fields that every method here relies on.
        /// </summary>
        public AccountingDocumentsV120(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
		{
		}

		public async Task<IDatevApiResponse> GetClientsAsync(string accessToken)
		{
			_log.Info("GetClientsAsync()");

			// A new RestClient is created for each call, so nothing connection-related is kept
			// between calls.
			var client = _restSharpHelper.CreateRestClient(DATEV_API_BASE_URL_V2);

			var request = new RestRequest(GET_CLIENTS_ENDPOINT)
			.AddHeader("Authorization", $"Bearer {accessToken}")
			.AddHeader("accept", "application/json");

			// With CancellationToken.None the caller cannot abort the call. RestSharp reports HTTP
			// and transport failures through the response object rather than by throwing, which is
			// why status and error fields are copied next.
			var response = await client.ExecuteAsync(request, CancellationToken.None);

			IDatevApiResponse apiResponse = new DatevApiResponse
			{
				StatusCode = response.StatusCode,
				StatusDescription = response.StatusDescription,
				IsSuccessful = response.IsSuccessful,
				ErrorMessage = response.ErrorMessage
			};

			// When the body is empty the switch is skipped entirely, even on 200, so
			// ResponseForStatus is not assigned and the caller must rely on StatusCode and
			// IsSuccessful.
			if (!string.IsNullOrEmpty(response.Content))
			{
				switch (response.StatusCode)
				{
					case System.Net.HttpStatusCode.OK:
						// On 200 the body is read as a JSON array of clients and wrapped in
						// GetClientsResponse.
						var documentClients = JsonConvert.DeserializeObject<List<DatevApiClient>>(response.Content);
						apiResponse.ResponseForStatus = new GetClientsResponse() { ApiClients = documentClients };
						break;
					case System.Net.HttpStatusCode.Unauthorized:
						var unauthorizedError = JsonConvert.DeserializeObject<RequestIdResponse401>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse401();
						break;
					// A 402 matches a case that assigns nothing, and so do statuses with no case
					// at all, such as 500.
					case System.Net.HttpStatusCode.PaymentRequired:
						break;
					case System.Net.HttpStatusCode.Forbidden:
						apiResponse.ResponseForStatus = new ApiResponse403();
						break;
					case System.Net.HttpStatusCode.NotFound:
						var notFoundError = JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse404();
						break;
					case System.Net.HttpStatusCode.ServiceUnavailable:
						apiResponse.ResponseForStatus = new ApiResponse503();
						break;
				}
			}
			else
			{
				_log.Warn("response content is empty");
			}

			// The response is logged on both branches, empty body or not.
			LogResponseResult(response);

			return apiResponse;
		}

		public async Task<IDatevApiResponse> GetClientDocumentTypesAsync(string accessToken, string clientId)
		{
			_log.Info($"GetClientDocumentTypesAsync( clientId: '{clientId}' )");

			var client = _restSharpHelper.CreateRestClient(DATEV_API_BASE_URL_V2);

			// The client id is spliced into the template; a null clientId removes the placeholder,
			// because string.Replace treats a null replacement as empty.
			var request = new RestRequest(GET_CLIENT_DOCUMENT_TYPES_ENDPOINT.Replace(CLIENT_ID_REPLACEMENT, clientId))
			.AddHeader("Authorization", $"Bearer {accessToken}")
			.AddHeader("accept", "application/json");

			var response = await client.ExecuteAsync(request, CancellationToken.None);

			IDatevApiResponse apiResponse = new DatevApiResponse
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
					case System.Net.HttpStatusCode.OK:
						var documentTypes = JsonConvert.DeserializeObject<List<DatevApiDocumentType>>(response.Content);
						apiResponse.ResponseForStatus = new GetDocumentTypesResponse() { DocumentTypes = documentTypes };
						break;
					// In this method a 503 leaves ResponseForStatus unassigned, whereas
					// GetClientsAsync maps it to ApiResponse503.
					case System.Net.HttpStatusCode.ServiceUnavailable:
						break;
					case System.Net.HttpStatusCode.Forbidden:
						// The raw 403 body is written to the error log before it is wrapped.
						_log.Error($"Error 403 - content: '{response.Content}'");
						apiResponse.ResponseForStatus = new ApiResponse403();
						break;
					case System.Net.HttpStatusCode.NotFound:
						var notFoundError = JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse404();
						break;
				}
			}
			else
			{
				_log.Warn("response content is empty");
			}

			LogResponseResult(response);

			return apiResponse;
		}

		public async Task<IDatevApiResponse> PostClientDocumentsAsync(string accessToken, string clientId, string file, DatevApiDocumentMetaData metaData)
		{
			_log.Info($"PostClientDocumentsAsync( clientId: '{clientId}' )");

			var client = _restSharpHelper.CreateRestClient(DATEV_API_BASE_URL_V2);

			// AlwaysMultipartFormData forces a multipart request, so the metadata, serialized to
			// JSON, travels in the same request as the file part.
			var request = new RestRequest(POST_CLIENT_DOCUMENTS.Replace(CLIENT_ID_REPLACEMENT, clientId), Method.Post) { AlwaysMultipartFormData = true }
			.AddHeader("Authorization", $"Bearer {accessToken}")
			.AddHeader("accept", "application/json")
			.AddParameter("metadata", JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);

			// The string is passed to RestSharp's path-based AddFile, so it has to name a readable
			// file on disk.
			request.AddFile("file", file);
			
			var response = await client.ExecuteAsync(request, CancellationToken.None);

			IDatevApiResponse apiResponse = new DatevApiResponse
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
					case System.Net.HttpStatusCode.Created:
						var document = JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
						apiResponse.ResponseForStatus = new AccountingDocumentsPostDocumentResponse() { DocumentResponse = document };
						break;
					case System.Net.HttpStatusCode.BadRequest:
						var badRequestError = JsonConvert.DeserializeObject<ApiResponse400>(response.Content);
						// The null-conditional matters because DeserializeObject returns null for
						// a body such as "null"; in that case the result is still an
						// ApiResponse400, with Errors set to null.
						apiResponse.ResponseForStatus = new ApiResponse400() { Errors = badRequestError?.Errors };
						break;
					case System.Net.HttpStatusCode.Unauthorized:
						break;
					case System.Net.HttpStatusCode.PaymentRequired:
						break;
					case System.Net.HttpStatusCode.Forbidden:
						var forbiddenError = JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse403() { Errors = forbiddenError?.Errors };
						break;
					case System.Net.HttpStatusCode.NotFound:
						var notFoundError = JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse404() { Errors = notFoundError?.Errors };
						break;
					case System.Net.HttpStatusCode.ServiceUnavailable:
						var unavailableError = JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse503() { Errors = unavailableError?.Errors };
						break;
				}
			}
			else
			{
				_log.Warn("response content is empty");
			}

			LogResponseResult(response);

			return apiResponse;

		}

		/// <summary>
		/// Uses the same multipart shape as PostClientDocumentsAsync, but addresses one existing
		/// document by id and sends the request with PUT.
		/// </summary>
		public async Task<IDatevApiResponse> PutClientDocumentsAsync(string accessToken, string clientId, string documentId, string file, DatevApiDocumentMetaData metaData)
		{
			_log.Info($"PutClientDocumentsAsync( clientId: '{clientId}' )");

			var client = _restSharpHelper.CreateRestClient(DATEV_API_BASE_URL_V2);

			// Both placeholders are replaced in turn: first the client id, then the document id on
			// the result of that first replacement.
			var request = new RestRequest(PUT_CLIENT_DOCUMENTS.Replace(CLIENT_ID_REPLACEMENT, clientId).Replace(DOCUMENT_ID_REPLACEMENT, documentId), Method.Put) { AlwaysMultipartFormData = true }
			.AddHeader("Authorization", $"Bearer {accessToken}")
			.AddHeader("accept", "application/json")
			.AddParameter("metadata", JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);

			request.AddFile("file", file);

			var response = await client.ExecuteAsync(request, CancellationToken.None);

			IDatevApiResponse apiResponse = new DatevApiResponse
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
					// A 201 from this PUT is wrapped in the same
					// AccountingDocumentsPostDocumentResponse that the POST method returns.
					case System.Net.HttpStatusCode.Created:
						var document = JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
						apiResponse.ResponseForStatus = new AccountingDocumentsPostDocumentResponse() { DocumentResponse = document };
						break;
					case System.Net.HttpStatusCode.BadRequest:
						var badRequestError = JsonConvert.DeserializeObject<ApiResponse400>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse400() { Errors = badRequestError?.Errors };
						break;
					case System.Net.HttpStatusCode.Forbidden:
						var forbiddenError = JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse403() { Errors = forbiddenError?.Errors };
						break;
					case System.Net.HttpStatusCode.NotFound:
						var notFoundError = JsonConvert.DeserializeObject<ApiResponse404>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse404() { Errors = notFoundError?.Errors };
						break;
					// Of the methods shown, this is the only one that maps 409 to a typed result.
					case System.Net.HttpStatusCode.Conflict:
						var conflictError = JsonConvert.DeserializeObject<ApiResponse409>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse409() { Errors = conflictError?.Errors };
						break;
					case System.Net.HttpStatusCode.ServiceUnavailable:
						var unavailableError = JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse503() { Errors = unavailableError?.Errors };
						break;
				}
			}
			else
			{
				_log.Warn("response content is empty");
			}

			LogResponseResult(response);

			return apiResponse;

		}

		public async Task<IDatevApiResponse> PutClientDocumentsStapledAsync(string accessToken, string clientId, List<string> files, DatevApiDocumentMetaData metaData)
		{
			// The log line reads files.Count, so a null list throws here before any request is
			// built.
			_log.Info($"PutClientDocumentsStapledAsync( clientId: '{clientId}', files.Count: {files.Count} )");

			var client = _restSharpHelper.CreateRestClient(DATEV_API_BASE_URL_V2);

			var request = new RestRequest(PUT_CLIENT_DOCUMENTS_STAPLED.Replace(CLIENT_ID_REPLACEMENT, clientId), Method.Put) { AlwaysMultipartFormData = true }
			.AddHeader("Authorization", $"Bearer {accessToken}")
			.AddHeader("accept", ContentType.Json)
			.AddParameter("metadata", JsonConvert.SerializeObject(metaData), ParameterType.RequestBody);

			foreach (var file in files)
			{
				// Every file is added under the same part name "files", so the server receives a
				// repeated field whose order follows the list; an empty list sends metadata only.
				request.AddFile("files", file);
			}

			var response = await client.ExecuteAsync(request, CancellationToken.None);

			IDatevApiResponse apiResponse = new DatevApiResponse
			{
				StatusCode = response.StatusCode,
				StatusDescription = response.StatusDescription,
				IsSuccessful = response.IsSuccessful,
				ErrorMessage = response.ErrorMessage
			};

			// When RestSharp leaves ErrorMessage empty but recorded an exception, for example on a
			// connection failure, the exception's message is used instead; if both are empty the
			// field stays empty.
			if (string.IsNullOrEmpty(apiResponse.ErrorMessage))
			{
				apiResponse.ErrorMessage = response.ErrorException?.Message;
			}

			if (!string.IsNullOrEmpty(response.Content))
			{
				switch (response.StatusCode)
				{
					case System.Net.HttpStatusCode.Created:
						var document = JsonConvert.DeserializeObject<DatevApiDocumentResponse>(response.Content);
						apiResponse.ResponseForStatus = new AccountingDocumentsPostDocumentResponse() { DocumentResponse = document };
						break;
					case System.Net.HttpStatusCode.BadRequest:
						// In this method 400 and 404 bodies are read as ApiErrorResponse and
						// wrapped whole in ApiResponseError, instead of copying an Errors list as
						// the other upload methods do.
						var badRequestError = JsonConvert.DeserializeObject<ApiErrorResponse>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponseError { Error = badRequestError };
						break;					
					case System.Net.HttpStatusCode.Unauthorized:
						break;
					case System.Net.HttpStatusCode.PaymentRequired:
						break;
					case System.Net.HttpStatusCode.Forbidden:
						// A 403 keeps the Errors-list form, so for this endpoint callers must
						// handle both result shapes.
						var forbiddenError = JsonConvert.DeserializeObject<ApiResponse403>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse403() { Errors = forbiddenError?.Errors };
						break;
					case System.Net.HttpStatusCode.NotFound:
						var notFoundError = JsonConvert.DeserializeObject<ApiErrorResponse>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponseError { Error = notFoundError };
						break;
					case System.Net.HttpStatusCode.ServiceUnavailable:
						var unavailableError = JsonConvert.DeserializeObject<ApiResponse503>(response.Content);
						apiResponse.ResponseForStatus = new ApiResponse503() { Errors = unavailableError?.Errors };
						break;
				}
			}
			else
			{
				_log.Warn("response content is empty");
			}

			// Logged on every path, just before the wrapped result is returned.
			LogResponseResult(response);

			return apiResponse;

		}

	}
}
