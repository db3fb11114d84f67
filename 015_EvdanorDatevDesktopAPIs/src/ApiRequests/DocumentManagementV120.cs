/*
 * Wraps the document management endpoints of the desktop API. It lists documents with an optional
 * filter, creates a document, and reads domains, document states and service info. All calls share
 * one basic-auth client built in the constructor. Each method builds a request with JSON headers
 * and logs the target address at Detailed verbosity, unlike the diagnostics class, which logs full
 * requests and responses. It then executes the request through the RestSharp helper and hands a
 * local callback to HandleResponse, which wraps the deserialized body in a status-specific
 * response type.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V120;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests
{
	internal class DocumentManagementV120 : ApiRequestBase, IDocumentManagement
	{
		public const string GET_DOCUMENTS_ENDPOINT = "/datev/api/dms/v1/documents";
		/// <summary>
		/// GetDocuments fills {FILTER} by plain text replacement, so the filter is inserted into
		/// the query string exactly as the caller passes it.
		/// </summary>
		private const string GET_DOCUMENTS_WITH_FILTER_ENDPOINT = "/datev/api/dms/v1/documents?filter={FILTER}";
		public const string POST_DOCUMENTS_ENDPOINT = "/datev/api/dms/v1/documents";
		public const string GET_DOMAINS_ENDPOINT = "/datev/api/dms/v1/domains";
		public const string GET_DOCUMENT_STATES_ENDPOINT = "/datev/api/dms/v1/documentstates";
		/// <summary>
		/// Info is read from a v2 path, while every other endpoint in this class uses v1.
		/// </summary>
		public const string GET_INFO_ENDPOINT = "/datev/api/dms/v2/info";

		/// <summary>
		/// Set only by Init and reused by every method here.
		/// </summary>
		private IRestClient _client;

		public DocumentManagementV120(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
		{
			Init();
		}


		private void Init()
		{
			_client = _restSharpHelper.CreateRestClientWithBasicAuth(DatevApiBaseUrl, HttpAuthUsername, HttpAuthPassword);
		}

		/// <summary>
		/// Both the default empty string and null select the unfiltered path.
		/// </summary>
		public async Task<IDatevApiResponse> GetDocuments(string filter = "")
		{
			_log.Verbose($"{nameof(GetDocuments)}( filter: '{filter}' )");


			string endpoint;

			// For example, filter "abc" yields "/datev/api/dms/v1/documents?filter=abc", while ""
			// or null yields "/datev/api/dms/v1/documents".
			if(string.IsNullOrEmpty(filter))
			{
				endpoint = GET_DOCUMENTS_ENDPOINT;
			}
			else
			{
				endpoint = GET_DOCUMENTS_WITH_FILTER_ENDPOINT.Replace("{FILTER}", filter);
			}

			var request = new RestRequest(endpoint, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);

			// Logs the base URL joined to the relative endpoint, including any inserted filter.
			_log.Verbose($"Endpoint: '{DatevApiBaseUrl}{endpoint}'", VerbosityLevel.Detailed);
			var response = await _restSharpHelper.ExecuteAsync(_client, request);


			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// Deserializes response.Content from the enclosing scope; the body must be a JSON
				// array of documents.
				List<Document> documents = JsonConvert.DeserializeObject<List<Document>>(response.Content);
				apiResponse.ResponseForStatus = new GetDocumentsResponse200 { Documents = documents };
			}

			return HandleResponse(response, OkResponse);
		}

		/// <summary>
		/// Callers get a compiler warning that points to DocumentManagementV200.PostDocuments, but
		/// this method still sends the request.
		/// </summary>
		[Obsolete("use DocumentManagementV200.PostDocuments(DocumentCreate documentCreate)")]
		public async Task<IDatevApiResponse> PostDocuments(DocumentPost documentPost)
		{
			_log.Verbose($"PostDocuments( DocumentPOST: '{documentPost}' )");


			var request = new RestRequest(POST_DOCUMENTS_ENDPOINT, Method.Post);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);

			// Serializes the whole DocumentPost with Newtonsoft's default settings into the JSON
			// text sent as the body.
			var body = JsonConvert.SerializeObject(documentPost);
			// With ParameterType.RequestBody, the content-type string is passed as the parameter
			// name and the serialized text becomes the raw body.
			request.AddParameter(ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8, body, ParameterType.RequestBody);

			_log.Verbose($"Endpoint: '{DatevApiBaseUrl}{POST_DOCUMENTS_ENDPOINT}'", VerbosityLevel.Detailed);
			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// A successful post returns a single document object, not an array.
				Document document = JsonConvert.DeserializeObject<Document>(response.Content);
				apiResponse.ResponseForStatus = new PostDocumentsResponse200 { Document = document };
			}

			return HandleResponse(response, OkResponse);
		}

		public async Task<IDatevApiResponse> GetDomains()
		{
			_log.Verbose($"{nameof(GetDomains)}()");


			var request = new RestRequest(GET_DOMAINS_ENDPOINT, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);

			_log.Verbose($"Endpoint: '{DatevApiBaseUrl}{GET_DOMAINS_ENDPOINT}'", VerbosityLevel.Detailed);
			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// The body must be a JSON array, and each element becomes one Domain.
				List<Domain> domains = JsonConvert.DeserializeObject<List<Domain>>(response.Content);
				apiResponse.ResponseForStatus = new GetDomainsResponse200 { Domains = domains };
			}

			return HandleResponse(response, OkResponse);
		}

		public async Task<IDatevApiResponse> GetDocumentStates()
		{
			_log.Verbose($"{nameof(GetDocumentStates)}()");


			var request = new RestRequest(GET_DOCUMENT_STATES_ENDPOINT, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			

			// Here the request runs before the endpoint is logged, unlike the other methods in
			// this class.
			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			_log.Verbose($"Endpoint: '{DatevApiBaseUrl}{GET_DOCUMENT_STATES_ENDPOINT}'", VerbosityLevel.Detailed);
			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// The body must be a JSON array of document states.
				List<DocumentState> documentStates = JsonConvert.DeserializeObject<List<DocumentState>>(response.Content);
				apiResponse.ResponseForStatus = new GetDocumentStatesResponse200 { DocumentStates = documentStates };
			}

			return HandleResponse(response, OkResponse);
		}

		public async Task<IDatevApiResponse> GetInfo()
		{
			_log.Verbose($"{nameof(GetInfo)}()");


			var request = new RestRequest(GET_INFO_ENDPOINT, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);


			_log.Verbose($"Endpoint: '{DatevApiBaseUrl}{GET_INFO_ENDPOINT}'", VerbosityLevel.Detailed);
			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// A single Info object is expected, not a list.
				Info info = JsonConvert.DeserializeObject<Info>(response.Content);
				apiResponse.ResponseForStatus = new GetInfoResponse200 { Info = info };
			}

			return HandleResponse(response, OkResponse);
		}
	}
}
