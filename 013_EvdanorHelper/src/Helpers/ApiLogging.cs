/*
 * Builds debug log text for RestSharp requests and responses and masks the value of any header or
 * parameter whose name contains "authorization". The three LogRequest overloads differ only in
 * where the URI comes from, and all of them pass through the string overload. That overload first
 * flattens the request with ParseRequest, then formats it. LogResponse logs the status code at a
 * level chosen by its range, then writes one debug block. The block includes headers only when the
 * logger's verbosity has the Verbose flag, and the body is cut to bodyMaxLength. Exceptions thrown
 * inside either formatting block are caught and discarded, and that entry is not written.
 */
using System;
using System.Linq;
using System.Text;
using Evdanor.Helper.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using RestSharp;

namespace Evdanor.Helper.Helpers
{
	public class ApiLogging
	{
		private readonly ILogger _log;

		public ApiLogging(ILogger logger)
		{
			// A null logger fails at construction with a plain Exception, so _log is never null
			// afterwards.
			_log = logger ?? throw new Exception("ILogger not initialized");
		}

		/// <summary>
		/// Tokens of ten characters or fewer become exactly ten X's, which hides their real length.
		/// A Basic or Bearer token of at least 23 characters keeps only its scheme. Any other token
		/// keeps its first ten characters. For example, "Bearer abcdefgh" (15 characters) is under
		/// 23, so it yields "Bearer abc" plus five X's.
		/// </summary>
		private String GetTokenUnrecognizable(String token)
		{
			if (token.Length > 10)
			{
				if (token.StartsWith("Basic ") && token.Length >= 23)
				{
					// Keeps the scheme only and replaces every credential character with X, so the
					// output has the same length as the input.
					return "Basic " + new String('X', token.Length - 6);
				}
				if (token.StartsWith("Bearer ") && token.Length >= 23)
				{
					// Same as Basic: keeps the scheme only; output has the same length as the
					// input.
					return "Bearer " + new String('X', token.Length - 7);
				}
				return token.Substring(0, 10) + new String('X', token.Length - 10);
			}
			return "XXXXXXXXXX";
		}

		public void LogRequest(RestRequest request, bool withBody = true)
		{
			// Logs the request's Resource string as the URI, which may be only the relative path
			// and not the full address.
			LogRequest(request, request.Resource, withBody);
		}

		public void LogRequest(RestRequest request, IRestClient restClient, bool withBody = true)
		{
			// restClient.BuildUri combines the client's base URL with the request, so this
			// overload logs the absolute URI.
			LogRequest(request, restClient.BuildUri(request).ToString(), withBody);
		}

		public void LogRequest(RestRequest request, String requestUri, bool withBody = true)
		{
			RequestToLog requestToLog = ParseRequest(request, requestUri);
			try
			{
				StringBuilder stringBuilder = new StringBuilder("Request: " + requestToLog.Method + " " + requestToLog.Uri + "\r\n");
				stringBuilder.Append("  Headers: " + "\r\n");
				// Every parameter is listed under Headers whatever its type, because ParseRequest
				// does not filter by type.
				foreach (LogRequestParameter parameter in requestToLog.Parameters)
				{
					// Lowercasing makes the match case-insensitive, so a name such as
					// "Proxy-Authorization" is also masked.
					if (parameter.Name.ToLower().Contains("authorization"))
					{
						// If the value is null, GetTokenUnrecognizable fails on Length, and the
						// catch below drops the whole entry.
						stringBuilder.Append("   - ").Append(parameter.Name).Append(" : '").Append(GetTokenUnrecognizable(parameter.Value!)).Append("'" + "\r\n");
					}
					else
					{
						stringBuilder.Append("   - ").Append(parameter.Name).Append(" : '").Append(parameter.Value).Append("'" + "\r\n");
					}
				}
				if (withBody)
				{
					// Only the first RequestBody parameter is shown, through its ToString. When
					// there is none, Append receives null and adds nothing after "Body: ".
					Parameter? requestBodyParameter = request.Parameters.FirstOrDefault(p => p.Type == ParameterType.RequestBody);
					stringBuilder.Append("  Body: ").Append(requestBodyParameter);
				}

				_log.Debug(stringBuilder.ToString());
			}
			catch (Exception)
			{
			}
		}

		public void LogResponse(RestResponse response, bool widthBody = true, int bodyMaxLength = 2000)
		{
			try
			{
				int statusCodeInt = (int) response.StatusCode;
				StringBuilder stringBuilder = new StringBuilder("Response:\r\n");
				stringBuilder.Append("  responseUri: ").Append(response.ResponseUri).Append("\r\n");
				stringBuilder.Append("  isSuccessful: ").Append(response.IsSuccessful).Append("\r\n");
				stringBuilder.Append("  code: ").Append(statusCodeInt).Append(" - ").Append(response.StatusCode).Append("\r\n");
				// Level by range: 500 and above is Fatal, 400–499 Error, 300–399 Warn, and
				// anything lower, including 0, is Debug. For example, a 404 is logged as Error.
				if (statusCodeInt >= 500)
				{
					_log.Fatal("response code: " + statusCodeInt);
				}
				else if (statusCodeInt >= 400)
				{
					_log.Error("response code: " + statusCodeInt);
				}
				else if (statusCodeInt >= 300)
				{
					_log.Warn("response code: " + statusCodeInt);
				}
				else
				{
					_log.Debug("response code: " + statusCodeInt);
				}
				if (!String.IsNullOrEmpty(response.ErrorMessage))
				{
					stringBuilder.Append("  error message: ").Append(response.ErrorMessage).Append("\r\n");
				}
				// Headers are added only when the logger's verbosity includes the Verbose flag.
				// Otherwise the block goes straight from code and error to content.
				if (_log.VerbosityLevel.HasFlag(VerbosityLevel.Verbose))
				{
					stringBuilder.Append("  headers: ").Append("\r\n");
					if (response.Headers != null)
					{
						foreach (HeaderParameter header in response.Headers)
						{
							if (header.Name!.ToLower().Contains("authorization"))
							{
								stringBuilder.Append("   - ").Append(header.Name).Append(" : '").Append(GetTokenUnrecognizable(header.Value!)).Append("'" + "\r\n");
							}
							else
							{
								stringBuilder.Append("   - ").Append(header.Name).Append(" : '").Append(header.Value).Append("'" + "\r\n");
							}
						}
					}
				}

				var responseContent = response.Content;
				if (widthBody && !String.IsNullOrEmpty(responseContent))
				{
					// A bodyMaxLength of zero or less turns truncation off. With a 2500-character
					// body and the default 2000, the first 2000 characters are kept and " ..." is
					// appended.
					if (bodyMaxLength > 0)
					{
						responseContent = responseContent.Substring(0, Math.Min(responseContent.Length, bodyMaxLength));
						if (response.Content?.Length > bodyMaxLength)
						{
							responseContent += " ...";
						}
					}
					stringBuilder.Append("  content: ").Append(responseContent).Append("\r\n");
				}

				_log.Debug(stringBuilder.ToString());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Parameters is a lazy Select, so the projection runs only when LogRequest enumerates it
		/// inside its try block.
		/// </summary>
		private RequestToLog ParseRequest(RestRequest request,
			String requestUri)
		{
			RequestToLog requestToLog = new RequestToLog
			{
				Resource = request.Resource,
				Parameters = request.Parameters.Select(parameter => new LogRequestParameter
				{
					Name = parameter.Name,
					Value = parameter.Value?.ToString(),
					Type = parameter.Type.ToString()
				}),
				Method = request.Method.ToString(),
				Uri = requestUri,
			};
			return requestToLog;
		}

		/// <summary>
		/// Copies the response fields into a ResponseToLog and turns the headers into a list; a
		/// null header collection stays null.
		/// </summary>
		private ResponseToLog ParseResponse(RestResponse response)
		{
			ResponseToLog responseToLog = new ResponseToLog
			{
				StatusCode = response.StatusCode,
				Content = response.Content,
				Headers = response.Headers?.ToList(),
				ResponseUri = response.ResponseUri,
				ErrorMessage = response.ErrorMessage
			};
			return responseToLog;
		}
	}
}
