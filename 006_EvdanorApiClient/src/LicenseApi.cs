/*
 * Reads and writes the license record for a hardware id over HTTP, trying the primary URL first
 * and then a fallback URL. A read failure is signalled by null. Placeholder ApiLicense objects for
 * 404 and 500 count as answers, so they do not trigger the fallback. A send succeeds only on
 * status 200 or 202. Both paths set EvdanorApiClient.UsedFallbackDuringRequest when the fallback
 * succeeds.
 */
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Evdanor.ApiClient;

internal static class LicenseApi
{
    public static ILogger Logger { get; set; }
    private static string _apiEndpoint = "license";

    public static async Task<ApiLicense> GetLicenseInfo(string apiUrl, string apiSuffix, string hardwareId, AuthData authData)
    {
        // The URL is built as apiUrl + "license" + apiSuffix + "/"; the trailing slash keeps the
        // hardware id route appended rather than replacing the last segment.
        var result = await TryGetLicenseInfo(apiUrl + _apiEndpoint + apiSuffix + "/", hardwareId, authData);
        // Only null leads to the fallback. The "- NotFound -" and "- Server Error -" placeholders
        // are returned as they are.
        if (result is null)
        {
            var fallback = EvdanorApiClient.GetFallbackUrl(apiUrl);
            if (!string.IsNullOrEmpty(fallback))
            {
                Logger?.Warn("LicenseApi connection error. Trying fallback ...");
                result = await TryGetLicenseInfo(fallback + _apiEndpoint + apiSuffix + "/", hardwareId, authData);
                if (result != null)
                {
                    EvdanorApiClient.UsedFallbackDuringRequest = true;
                    Logger?.Warn("LicenseApi fallback succeeded.");
                }
            }
        }

        return result;
    }

    private static async Task<ApiLicense> TryGetLicenseInfo(string fullApiUrl, string hardwareId, AuthData authData)
    {
        using (var httpClient = new HttpClient { BaseAddress = new Uri(fullApiUrl) })
        {
            httpClient.DefaultRequestHeaders.Add("Authorization", string.Join("-", [authData.Application, authData.Secret]));

            // With a null hardware id the route is empty, and the GET goes to the base address
            // itself.
            var route = hardwareId ?? "";

            try
            {
                var result = await httpClient.GetAsync(route);

                switch (result.StatusCode)
                {
                    case HttpStatusCode.OK:
                        // A body of "null" deserializes to null, which GetLicenseInfo treats as a
                        // failure and retries on the fallback.
                        var license = JsonConvert.DeserializeObject<ApiLicense>(await result.Content.ReadAsStringAsync());
                        return license;
                    case HttpStatusCode.NotFound:
                        return new ApiLicense { LicenseDescription = "- NotFound -" };
                    case HttpStatusCode.BadRequest:
                        // Status 400 breaks out of the switch to the final return null, so it
                        // triggers the fallback like a connection error.
                        break;
                    case HttpStatusCode.InternalServerError:
                        return new ApiLicense { LicenseDescription = "- Server Error -" };
                    default:
                        // Any other status, such as 401, throws. The catch below turns that into
                        // null, which also leads to the fallback.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception)
            {
                // Network errors, timeouts and JSON errors all end up here.
                return null;
            }
        }

        return null;
    }

    public static async Task<bool> SendLicenseInfo(string apiUrl, string apiSuffix, string hardwareId, ApiLicense license, AuthData authData)
    {
        // The URL layout and the fallback rules are the same as in GetLicenseInfo, but success is
        // a bool.
        var success = await TrySendLicenseInfo(apiUrl + _apiEndpoint + apiSuffix + "/", hardwareId, license, authData);
        if (!success)
        {
            var fallback = EvdanorApiClient.GetFallbackUrl(apiUrl);
            if (!string.IsNullOrEmpty(fallback))
            {
                Logger?.Warn("LicenseApi SendLicenseInfo connection error. Trying fallback ...");
                success = await TrySendLicenseInfo(fallback + _apiEndpoint + apiSuffix + "/", hardwareId, license, authData);
                if (success)
                {
                    EvdanorApiClient.UsedFallbackDuringRequest = true;
                    Logger?.Warn("LicenseApi SendLicenseInfo fallback succeeded.");
                }
            }
        }

        return success;
    }

    private static async Task<bool> TrySendLicenseInfo(string fullApiUrl, string hardwareId, ApiLicense license, AuthData authData)
    {
        using (var httpClient = new HttpClient { BaseAddress = new Uri(fullApiUrl) })
        {
            httpClient.DefaultRequestHeaders.Add("Authorization", string.Join("-", [authData.Application, authData.Secret]));
            var route = hardwareId ?? "";
            var content = new StringContent(JsonConvert.SerializeObject(license), Encoding.UTF8, "application/json");

            try
            {
                var result = await httpClient.PostAsync(route, content);

                // Only 200 and 202 count as success. Any other status, or any exception, returns
                // false and triggers the fallback.
                return result.StatusCode == HttpStatusCode.Accepted ||
                       result.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
