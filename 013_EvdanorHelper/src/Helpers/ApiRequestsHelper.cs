/*
 * Implements IApiRequestsHelper on top of one ApiLogging instance that shares the same logger, and
 * the LogRequest and LogResponse methods simply forward to it. Both HandleResponse methods copy
 * the status code, description, success flag and error message into a new ApiResponse, then write
 * verbose diagnostics. Each then lets code specific to the status fill in the result, and finally
 * records the outcome through LogResponseResult before returning. The generic overload switches
 * over a fixed set of status codes and calls the caller's delegate only for 200 OK. The other
 * overload looks the delegate up by status code in a list the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Helper.Helpers
{
	public class ApiRequestsHelper : IApiRequestsHelper
	{
		private readonly ILogger _log;
		private readonly ApiLogging _apiLogging;

		public ApiRequestsHelper(ILogger logger)
		{
			_log = logger ?? throw new Exception("ILogger not initialized!");
			_apiLogging = new ApiLogging(_log);
		}

		public void LogRequest(RestRequest request, bool withBody = true)
		{
			_apiLogging.LogRequest(request, withBody);
		}

		public void LogRequest(RestRequest request, IRestClient restClient, bool withBody = true)
		{
			_apiLogging.LogRequest(request, restClient, withBody);
		}

		public void LogRequest(RestRequest request, String requestUri, bool withBody = true)
		{
			_apiLogging.LogRequest(request, requestUri, withBody);
		}

		public void LogResponse(RestResponse response, bool withBody = true)
		{
			// Response bodies logged through this helper are always cut to 2000 characters.
			var maxLength = 2000;

			_apiLogging.LogResponse(response, withBody, maxLength);
		}

		public void LogResponseResult(RestResponse response)
		{
			// Writes a result entry whose pass or fail comes from IsSuccessful. The message has
			// the form "Response: 404 NotFound - <ResponseStatus> - <StatusDescription>".
			_log.Result(
				result: response.IsSuccessful,
				message:
				$"Response: {(int) response.StatusCode} {response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription}");
			if (!response.IsSuccessful)
			{
				if (!String.IsNullOrEmpty(response.ErrorMessage))
				{
					_log.Error("ErrorMessage: " + response.ErrorMessage);
				}

				// The null-conditional operator skips both Substring and Math.Min when Content is
				// null, so the message is then just "Content: ".
				_log.Debug("Content: " + response.Content?.Substring(0, Math.Min(response.Content.Length, 2000)));
			}
		}

		/// <summary>
		/// The five type parameters serve only as targets for deserialization, and each parsed
		/// result is discarded. Every code other than 200 ends with a plain ErrorResponse in
		/// ResponseForStatus.
		/// </summary>
		public IApiResponse HandleResponse<T400, T401, T403, T404, T500>(RestResponse response, OkResponseDelegate okResponse)
		{
			_log.Verbose("HandleResponse()");

			IApiResponse apiResponse = new ApiResponse
			{
				StatusCode = response.StatusCode,
				StatusDescription = response.StatusDescription,
				IsSuccessful = response.IsSuccessful,
				ErrorMessage = response.ErrorMessage
			};

			_log.Verbose($"response.StatusCode: '{response.StatusCode}'", VerbosityLevel.Debug);
			_log.Verbose($"response.StatusDescription: '{response.StatusDescription}'", VerbosityLevel.Debug);
			_log.Verbose($"response.IsSuccessful: '{response.IsSuccessful}'", VerbosityLevel.Debug);
			_log.Verbose($"response.ErrorMessage: '{response.ErrorMessage}'", VerbosityLevel.Debug);
			_log.Verbose($"response.Content: '{response.Content}'", VerbosityLevel.Verbose);

			switch (response.StatusCode)
			{
				case HttpStatusCode.OK:
					// apiResponse is passed by ref, so the delegate may replace the object that is
					// returned, not just fill it in.
					okResponse.Invoke(response.Content!, ref apiResponse);
					break;
				case HttpStatusCode.BadRequest:
					// The parsed body is thrown away. Malformed JSON is ignored, so LogResponseResult
					// still runs.
					TryDeserialize<T400>(response.Content!);
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
				case HttpStatusCode.Unauthorized:
					TryDeserialize<T401>(response.Content!);
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
				case HttpStatusCode.Forbidden:
					TryDeserialize<T403>(response.Content!);
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
				case HttpStatusCode.NotFound:
					// A 404 whose body starts with an HTML doctype skips JSON parsing and still
					// gets an ErrorResponse.
					if (response.Content!.StartsWith("<!DOCTYPE HTML PUBLIC"))
					{
						apiResponse.ResponseForStatus = new ErrorResponse();
						break;
					}
					TryDeserialize<T404>(response.Content!);
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
				case HttpStatusCode.InternalServerError:
					TryDeserialize<T500>(response.Content!);
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
				default:
					apiResponse.ResponseForStatus = new ErrorResponse();
					break;
			}

			LogResponseResult(response);
			return apiResponse;
		}

		/// <summary>
		/// Only JsonException is caught; any other exception from deserialization reaches the
		/// caller of HandleResponse.
		/// </summary>
		private static void TryDeserialize<T>(string content)
		{
			try
			{
				JsonConvert.DeserializeObject<T>(content);
			}
			catch (JsonException)
			{
			}
		}

		public IApiResponse HandleResponse(
			RestResponse response,
			IEnumerable<ResponseDelegateForStatus> responseDelegates = null)
		{
			_log.Verbose("HandleResponse()");

			IApiResponse apiResponse = new ApiResponse
			{
				StatusCode = response.StatusCode,
				StatusDescription = response.StatusDescription,
				IsSuccessful = response.IsSuccessful,
				ErrorMessage = response.ErrorMessage
			};

			_log.Verbose($"response.StatusCode: '{response.StatusCode}'", VerbosityLevel.Debug);
			_log.Verbose($"response.StatusDescription: '{response.StatusDescription}'", VerbosityLevel.Debug);
			_log.Verbose($"response.IsSuccessful: '{response.IsSuccessful}'", VerbosityLevel.Debug);
			_log.Verbose($"response.ErrorMessage: '{response.ErrorMessage}'", VerbosityLevel.Debug);
			_log.Verbose($"response.Content: '{response.Content}'", VerbosityLevel.Verbose);

			// When several entries share a status code, the first one wins. A null list or no
			// match leaves ResponseForStatus unset, with only the copied status fields filled in.
			var responseDelegate = responseDelegates?.FirstOrDefault(k => k.HttpStatusCode == response.StatusCode);
			if (responseDelegate != null)
			{
				// As in the generic overload, the delegate gets apiResponse by ref and may replace
				// it.
				responseDelegate.ResponseDelegate(response.Content!, ref apiResponse);
			}

			LogResponseResult(response);
			return apiResponse;
		}
	}
}
