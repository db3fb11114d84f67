/*
 * Posts device data as JSON to the device API and retries once against a fallback base URL when
 * the first attempt fails. Each attempt builds its own HttpClient with an Authorization header
 * made from the AuthData pair. A success on the fallback sets the shared static
 * EvdanorApiClient.UsedFallbackDuringRequest flag.
 */
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Models.Api;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using RestSharp;

namespace Evdanor.ApiClient;

public class DeviceApi
{
    public static ILogger Logger { get; set; }
    private static string _apiEndpointDeviceInfo = "deviceinfo";
    private static string _apiEndpointDeviceHealth = "deviceHealth";

    public static async Task<bool> SendDeviceInfo(string apiUrl, string apiSuffix, string hardwareId, string version, List<DeviceInfoValue> deviceInfoValues, AuthData authData)
    {
        return await SendData(apiUrl, _apiEndpointDeviceInfo, apiSuffix, hardwareId, version, deviceInfoValues, authData);
    }
    public static async Task<bool> SendDeviceHealth(string apiUrl, string apiSuffix, string hardwareId, string version, DeviceHealth deviceHealth, AuthData authData)
    {
        return await SendData(apiUrl, _apiEndpointDeviceHealth, apiSuffix, hardwareId, version, deviceHealth, authData);
    }

    private static async Task<bool> SendData(string apiUrl, string apiEndpoint, string apiSuffix, string hardwareId, string version, object sendData, AuthData authData)
    {
        // With apiUrl "X/" and apiSuffix "S" this gives "X/deviceinfoS/". The trailing slash
        // matters because the relative route is resolved against BaseAddress, and without the
        // slash the last segment would be replaced.
        var fullUrl = apiUrl + apiEndpoint + apiSuffix + "/";

        var success = await TrySendData(fullUrl, hardwareId, version, sendData, authData);
        if (!success)
        {
            // The fallback is tried only after a false result. If no fallback URL exists, the
            // first result is returned.
            var fallback = EvdanorApiClient.GetFallbackUrl(apiUrl);
            if (!string.IsNullOrEmpty(fallback))
            {
                var fallbackFullUrl = fallback + apiEndpoint + apiSuffix + "/";
                Logger?.Warn($"DeviceApi connection error on '{fullUrl}'. Trying fallback '{fallbackFullUrl}' ...");
                success = await TrySendData(fallbackFullUrl, hardwareId, version, sendData, authData);
                if (success)
                {
                    // The flag is only ever set to true here and is not reset.
                    EvdanorApiClient.UsedFallbackDuringRequest = true;
                    Logger?.Warn($"DeviceApi fallback to '{fallbackFullUrl}' succeeded.");
                }
            }
        }

        return success;
    }

    private static async Task<bool> TrySendData(string fullApiUrl, string hardwareId, string version, object sendData, AuthData authData)
    {
        using (var httpClient = new HttpClient { BaseAddress = new Uri(fullApiUrl) })
        {
            // The header value is Application and Secret joined by a hyphen, not a Bearer token.
            httpClient.DefaultRequestHeaders.Add("Authorization", string.Join("-", [authData.Application, authData.Secret]));

            // This relative route is appended to BaseAddress, giving
            // ".../S/{hardwareId}/{version}".
            var route = hardwareId + "/" + version;
            var content = new StringContent(JsonConvert.SerializeObject(sendData), Encoding.UTF8, "application/json");

            try
            {
                var result = await httpClient.PostAsync(route, content);

                // Only 200 and 202 count as success. Any other status, or any exception, returns
                // false and makes SendData try the fallback.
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
