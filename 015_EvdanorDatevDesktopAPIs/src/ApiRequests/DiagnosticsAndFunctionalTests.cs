/*
 * Calls two diagnostic endpoints of the desktop API, echo and domains, through one basic-auth REST
 * client built in the constructor. Each method builds a GET request with JSON headers, logs the
 * request with its absolute URI, runs it through the RestSharp helper and logs the response. It
 * then passes a local callback to the inherited HandleResponse, which fills ResponseForStatus with
 * the deserialized body wrapped in a status-specific response type.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models.Diag.Internal;
using Evdanor.Datev.DesktopAPIs.Models.Diag.Internal.Responses;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System.Collections.Generic;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests
{
	internal class DiagnosticsAndFunctionalTests : ApiRequestBase, IDiagnosticsAndFunctionalTests
	{
		private const string GET_DIAGNOSTICS_ENDPOINT = "/datev/api/diagnostics/v1/";
		public const string GET_ECHO_ENDPOINT = "/datev/api/diagnostics/v1/echo";
		public const string GET_DOMAINS_ENDPOINT = "/datev/api/diagnostics/v1/domains";

		/// <summary>
		/// One client is shared by every request of this instance and is set only by Init, which
		/// the constructor calls.
		/// </summary>
		private IRestClient _client;

		public DiagnosticsAndFunctionalTests(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
		{
			Init();
		}

		private void Init()
		{
			// Uses the base URL and the basic-auth user and password exposed by ApiRequestBase at
			// the moment of construction.
			_client = _restSharpHelper.CreateRestClientWithBasicAuth(DatevApiBaseUrl, HttpAuthUsername, HttpAuthPassword);
		}

		public async Task<IDatevApiResponse> GetEchoAsync()
		{
			_log.Verbose($"{nameof(GetEchoAsync)}()");


			var request = new RestRequest(GET_ECHO_ENDPOINT, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);

			// BuildUri resolves the relative endpoint against the client's base URL, so the log
			// shows the full address.
			_apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);

			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			_apiRequestsHelper.LogResponse(response, true);

			// Deserializes response.Content, captured from the enclosing method, rather than its
			// content parameter, which it only logs. The result is written into the apiResponse
			// passed by reference.
			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				Echo echo = JsonConvert.DeserializeObject<Echo>(response.Content);
				apiResponse.ResponseForStatus = new GetEchoResponse200 { Echo = echo };

				_log.Verbose($"OK! content: {content}", VerbosityLevel.Informative);
			}

			return HandleResponse(response, OkResponse);
		}

		public async Task<IDatevApiResponse> GetDomainsAsync()
		{
			_log.Verbose($"{nameof(GetDomainsAsync)}()");


			var request = new RestRequest(GET_DOMAINS_ENDPOINT, Method.Get);
			request.AddHeader("Accept", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);
			request.AddHeader("Content-Type", ApiRequestsHelper.CONTENT_TYPE_JSON_UTF8);

			_apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString(), true);
			var response = await _restSharpHelper.ExecuteAsync(_client, request);

			_apiRequestsHelper.LogResponse(response, true);

			void OkResponse(string content, ref IDatevApiResponse apiResponse)
			{
				// The body must be a JSON array, and each element becomes one Domain.
				List<Domain> domains = JsonConvert.DeserializeObject<List<Domain>>(response.Content);
				apiResponse.ResponseForStatus = new GetDomainsResponse200 { Domains = domains };

				_log.Verbose($"OK! content: {content}", VerbosityLevel.Informative);
			}

			return HandleResponse(response, OkResponse);
		}
	}
}
