/*
 * Synchronous JSON HTTP helper built on HttpWebRequest with a bearer token. Response calls
 * ExecuteRequest, which marks any failure with a private WebExceptionResult. That marker triggers
 * one retry on EvdanorApiClient.GetFallbackUrl, fed the full request URL. The marker never leaves
 * this class: a final failure becomes a bare object, so callers must check the type.
 */
using System.Net;
using System.Text;
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using Newtonsoft.Json;

namespace Evdanor.ApiClient
{
    public static class Request
    {
        /// <summary>
        /// Callers such as Devices assign this shared logger before making requests.
        /// </summary>
        public static ILogger _log;

        public static object Response(string url, Type type, RequestMethod method, Token token, object bodyContent = null)
        {
            var response = ExecuteRequest(url, type, method, token, bodyContent);

            if (response is WebExceptionResult)
            {
                // The full request URL, path included, is passed here, not just a base URL.
                var fallback = EvdanorApiClient.GetFallbackUrl(url);
                if (!string.IsNullOrEmpty(fallback))
                {
                    _log?.Warn($"API connection error on '{url}'. Trying fallback '{fallback}' ...");
                    response = ExecuteRequest(fallback, type, method, token, bodyContent);
                    if (!(response is WebExceptionResult))
                    {
                        EvdanorApiClient.UsedFallbackDuringRequest = true;
                        _log?.Warn($"Fallback to '{fallback}' succeeded.");
                    }
                    else
                    {
                        _log?.Error($"Fallback to '{fallback}' also failed.");
                        // A bare object replaces the private marker, so callers' casts fail with
                        // InvalidCastException instead of receiving the marker type.
                        response = new object();
                    }
                }
                else
                {
                    response = new object();
                }
            }

            return response;
        }

        private static object ExecuteRequest(string url, Type type, RequestMethod method, Token token, object bodyContent = null)
        {
            // Spaces are the only characters percent-encoded here.
            url = url.Replace(" ", "%20");

            var response = new object();

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);

                // Both values are in milliseconds: 10 seconds for the response, and 10 seconds for
                // each read or write on the streams.
                request.Timeout = 10 * 1000;
                request.ReadWriteTimeout = 10 * 1000;

                request.PreAuthenticate = true;

                // An expired token is refreshed before AccessToken is read. A null token throws,
                // and the outer catch turns that into a failure and a fallback attempt.
                if (token.Expires <= DateTime.Now)
                {
                    _log?.Warn($"refreshing API token ...");
                    token.RefreshToken();
                }

                request.Headers.Add("Authorization", "Bearer "+token.AccessToken);
                request.Accept = "application/json";

                switch (method)
                {
                    case RequestMethod.GET:
                        request.Method = method.ToString();
                        break;
                    case RequestMethod.PUT:
                    case RequestMethod.POST:
                        request.Method = method.ToString();
                        // Errors while writing the body are only logged, and the request still
                        // goes on to GetResponse.
                        try
                        {
                            request.ContentType = "application/json";

                            if (bodyContent != null)
                            {
                                var postData = JsonConvert.SerializeObject(bodyContent, Formatting.Indented);
                                var byteArray = Encoding.UTF8.GetBytes(postData);

                                // ContentLength is the UTF-8 byte count, not the string length.
                                // For example, "é" counts as two bytes.
                                request.ContentLength = byteArray.Length;

                                using var dataStream = request.GetRequestStream();
                                dataStream.Write(byteArray, 0, byteArray.Length);
                            }
                            else
                            {
                                // A POST or PUT with no body sends an explicit length of zero.
                                request.ContentLength = 0;
                            }
                        }
                        catch (Exception e)
                        {
                            _log?.Exception(e);
                        }
                        break;
                    default:
                        // This is thrown inside the outer try, so an unknown method also ends as
                        // WebExceptionResult.
                        throw new ArgumentOutOfRangeException(nameof(method), method, null);
                }

                try
                {
                    // GetResponse throws WebException for 4xx and 5xx statuses, so HTTP errors
                    // also lead to the fallback.
                    var respone = request.GetResponse();

                    using (var streamReader = new StreamReader(respone.GetResponseStream() ?? throw new InvalidOperationException()))
                    {
                        var content = streamReader.ReadToEnd();

                        if (!string.IsNullOrEmpty(content))
                        {
                            using (var streamWriter = new MemoryStream(Encoding.Unicode.GetBytes(content)))
                            {
                                response = JsonConvert.DeserializeObject(content, type);
                            }
                        }
                        else
                            response = ((HttpWebResponse)respone).StatusCode.ToString();
                    }

                }
                catch (WebException e)
                {
                    _log?.Exception(e);
                    return new WebExceptionResult();
                }
            }
            catch (Exception e)
            {
                _log?.Exception(e);
                return new WebExceptionResult();
            }

            return response;
        }

        /// <summary>
        /// This is the marker type for a failed attempt. Only Response checks for it.
        /// </summary>
        private class WebExceptionResult { }
    }
}
