/*
 * Reports device information and scanner page counts through the static Request helper, using a
 * bearer Token. Each call copies this class's static logger into Request._log before sending.
 * Failures are logged and end with null, or with whatever Request.Response produced.
 */
using Evdanor.ApiClient.Models;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Api.EvdanorApiDTOs;

namespace Evdanor.ApiClient;

public class Devices
{
    /// <summary>
    /// This instance property reads and writes the static field, so setting it on any instance
    /// changes logging for every caller.
    /// </summary>
    public ILogger Logger
    {
        get => _log;
        set => _log = value;
    }

    public static ILogger _log;

    public static DeviceInformationDto GetCurrentDevice(string apiUrl, string apiSuffix, string hardwareId, string version, DeviceInformationViewModel informationViewModel, Token token)
    {
        _log?.Info($"GetCurrentDevice()");
        // Spaces are percent-encoded here. Request.ExecuteRequest also encodes any spaces left in
        // the whole URL.
        hardwareId = hardwareId.Replace(" ", "%20");
        apiUrl += $"device{apiSuffix}/{hardwareId}/{version}";
        _log?.Debug($"apiUrl: {apiUrl}");
        DeviceInformationDto response = null;
        try
        {
            _log?.Debug($"hardwareId: {hardwareId}");
            _log?.Debug($"version: {version}");
            _log?.Debug($"deviceInformation: {informationViewModel?.OsVersion} | {informationViewModel?.DriverVersion} | {informationViewModel?.Information} ");
            Request._log = _log;
            // Request.Response returns a bare object after failure, or a status-name string for an
            // empty body. Either cast throws InvalidCastException, which is caught below, and the
            // method returns null. A JSON "null" body makes response null, so the Debug line
            // throws and is caught the same way.
            response = (DeviceInformationDto)Request.Response(apiUrl, typeof(DeviceInformationDto), RequestMethod.POST, token, informationViewModel);
            _log?.Debug($"response.Contractor: {response.Contractor}");
            _log?.Debug($"response.AdditionalInformation: {response.AdditionalInformation}");
        }
        catch (Exception e)
        {
            _log?.Error("Could not get current device - response failed");
            _log?.Exception(e);
        }

        return response;
    }

    public static object SendPageCount(string apiUrl, string apiSuffix, string hardwareId, string scannerSerial, int pageCount, Token token)
    {
        _log?.Info($"GetCurrentDevice()");
        apiUrl += $"scanCount{apiSuffix}/{hardwareId}/{scannerSerial}/{pageCount}";
        _log?.Debug($"apiUrl: {apiUrl}");
        _log?.Debug($"hardwareId: {hardwareId}");
        _log?.Debug($"scannerSerial: {scannerSerial}");
        _log?.Debug($"pageCount: {pageCount}");
        object response = null;
        try
        {
            Request._log = _log;
            // There is no cast, so the result may be the deserialized JSON, a status name such as
            // "OK" for an empty body, or a bare object after failure. Only an exception leaves it
            // null.
            response = Request.Response(apiUrl, typeof(object), RequestMethod.GET, token);
        }
        catch (Exception e)
        {
            _log?.Error("Could not send page count - response failed");
            _log?.Exception(e);
        }
        _log?.Debug($"response: {response}");

        return response;
    }
}
