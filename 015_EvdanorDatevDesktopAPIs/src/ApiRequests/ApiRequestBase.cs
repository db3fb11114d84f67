/*
 * Shared base for the DATEV desktop API request classes. It holds the connection settings from
 * which the base URL and basic-auth credentials are derived, and it turns a RestSharp response
 * into an IDatevApiResponse. A derived request sends its call, then passes the response to
 * HandleResponse with a callback that parses a 200 body; every other status is mapped here to an
 * ErrorResponse. The constructor checks both dependencies, registers a certificate validation
 * handler and resets Settings before any derived constructor runs.
 */
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Components;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System.Net;
using System.Net.Security;
using static Evdanor.Datev.DesktopAPIs.Interfaces.Internal.IDocumentManagementV200;
using DesktopApiSettings = Evdanor.Datev.DesktopAPIs.Models.DesktopApiSettings;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests;

public class ApiRequestBase {
    protected readonly ILogger _log;
    protected readonly IRestSharpHelper _restSharpHelper;
    protected readonly IApiRequestsHelper _apiRequestsHelper;

    public DesktopApiSettings Settings { get; set; }

    protected string DatevApiBaseUrl => $"{Settings.Protocol}://{Settings.Hostname}:{Settings.Port}";
    protected string HttpAuthUsername => Settings.Username;
    protected string HttpAuthPassword => Settings.Password;

    protected ApiRequestBase(ILogger logger, IRestSharpHelper restSharpHelper) {
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        _restSharpHelper = restSharpHelper ?? throw new Exception($"{nameof(IRestSharpHelper)} not initialized!");

        _apiRequestsHelper = new ApiRequestsHelper(_log);

        Init();
    }
    private void Init() {
        InitIgnoreSslErrors();

        Settings = new DesktopApiSettings();
    }

    /// <summary>
    /// Adds a handler to the static ServicePointManager callback that accepts a certificate only
    /// when SslPolicyErrors is None. Every construction of a derived object adds one more such
    /// handler.
    /// </summary>
    private void InitIgnoreSslErrors() {
        System.Net.ServicePointManager.ServerCertificateValidationCallback +=
            (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
    }

    /// <summary>
    /// Every response gets an outcome line. A failure also logs RestSharp's error message when
    /// there is one, plus at most the first 2000 characters of the body, with a null body treated
    /// as empty. For example, a 5000-character body logs characters 0 to 1999.
    /// </summary>
    protected void LogResponseResult(RestResponse response) {
        _log.Result(response.IsSuccessful, $"Response: {(int)response.StatusCode} {response.StatusCode} - {response.ResponseStatus} - {response.StatusDescription}");
        if (!response.IsSuccessful) {
            if (!string.IsNullOrEmpty(response.ErrorMessage))
                _log.Error("ErrorMessage: " + response.ErrorMessage);
            var content = response.Content ?? string.Empty;
            _log.Debug("Content: " + content.Substring(0, Math.Min(content.Length, 2000)));
        }
    }

    /// <summary>
    /// Called only for a 200 response. It receives the raw body and, through ref, the result being
    /// built, so it can set ResponseForStatus or replace the result object.
    /// </summary>
    internal delegate void OkResponseDelegate(string content, ref IDatevApiResponse datevApiResponse);

    internal IDatevApiResponse HandleResponse(RestResponse response, OkResponseDelegate okResponse) {
        _log.Verbose("HandleResponse()", VerbosityLevel.Low);

        IDatevApiResponse datevApiResponse = new DatevApiResponse {
            StatusCode = response.StatusCode,
            StatusDescription = response.StatusDescription,
            IsSuccessful = response.IsSuccessful,
            ErrorMessage = response.ErrorMessage,
        };
        // The raw body is kept on the result only for failed responses; for a 200 the callback
        // turns the body into a typed model instead.
        if (!response.IsSuccessful) {
            datevApiResponse.Content = response.Content;
        }

        _log.Verbose($"response.StatusCode: '{response.StatusCode}'", VerbosityLevel.Medium);
        _log.Verbose("response.StatusDescription: '" + response.StatusDescription + "'", VerbosityLevel.Medium);
        _log.Verbose($"response.IsSuccessful: '{response.IsSuccessful}'", VerbosityLevel.Medium);
        _log.Verbose("response.ErrorMessage: '" + response.ErrorMessage + "'", VerbosityLevel.Medium);
        _log.Verbose("response.Content: '" + response.Content + "'", VerbosityLevel.High);

        switch (response.StatusCode) {
            case HttpStatusCode.OK:
                okResponse(response.Content, ref datevApiResponse);
                break;
            // For 400, 401 and 403 the body is parsed as a JSON Error, and the raw body is kept
            // alongside it.
            case HttpStatusCode.BadRequest:
                var error400 = JsonConvert.DeserializeObject<Error>(response.Content);
                datevApiResponse.ResponseForStatus = new ErrorResponse {
                    Error = error400,
                    Content = response.Content
                };
                break;
            case HttpStatusCode.Unauthorized:
                var error401 = JsonConvert.DeserializeObject<Error>(response.Content);
                datevApiResponse.ResponseForStatus = new ErrorResponse {
                    Error = error401,
                    Content = response.Content
                };
                break;
            case HttpStatusCode.Forbidden:
                var error403 = JsonConvert.DeserializeObject<Error>(response.Content);
                datevApiResponse.ResponseForStatus = new ErrorResponse {
                    Error = error403,
                    Content = response.Content
                };
                break;
            case HttpStatusCode.NotFound:
                // A 404 body that starts with an HTML doctype (compared case-insensitively) is not
                // parsed, and yields an ErrorResponse with neither Error nor Content.
                if (response.Content.StartsWith("<!DOCTYPE HTML PUBLIC", StringComparison.CurrentCultureIgnoreCase)) {
                    datevApiResponse.ResponseForStatus = new ErrorResponse();
                } else {
                    var error404 = JsonConvert.DeserializeObject<Error>(response.Content);
                    datevApiResponse.ResponseForStatus = new ErrorResponse {
                        Error = error404,
                        Content = response.Content
                    };
                }
                break;
            case HttpStatusCode.ServiceUnavailable:
                // An HTML 503 page gets a fixed German "temporarily unavailable" Error, since
                // nothing can be parsed from it. A JSON 503 body is parsed, but unlike the other
                // branches its raw content is not attached.
                if (response.Content.StartsWith("<!DOCTYPE HTML PUBLIC", StringComparison.CurrentCultureIgnoreCase)) {
                    datevApiResponse.ResponseForStatus = new ErrorResponse();
                    if (((ErrorResponse)datevApiResponse.ResponseForStatus).Error == null)
                        ((ErrorResponse)datevApiResponse.ResponseForStatus).Error = new Error(null, "Der Server oder Dienst ist vorübergehend nicht verfügbar", null, null, null);
                } else {
                    var error503 = JsonConvert.DeserializeObject<Error>(response.Content);
                    datevApiResponse.ResponseForStatus = new ErrorResponse {
                        Error = error503,
                    };
                }
                break;
            // Any other status, including 2xx codes other than 200, gets an ErrorResponse that
            // carries only the raw body.
            default:
                datevApiResponse.ResponseForStatus = new ErrorResponse();
                datevApiResponse.ResponseForStatus.Content = response.Content;
                break;
        }

        LogResponseResult(response);

        return datevApiResponse;
    }
}
