using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Test;
using System.Net;
using IResponse = Evdanor.Datev.DesktopAPIs.Interfaces.Internal.IDatevApiResponse;

namespace Evdanor.Datev.DesktopAPIs.Interfaces;
/// <summary>
/// Given a resource path, HTTP status code and HTTP method, returns a response body as a string;
/// SimulatorDataSource selects where bodies come from.
/// </summary>
public interface IDatevResponseSimulator
{
    SimulatorDataSource SimulatorDataSource { get; set; }
    string GetSimulatedResponse(string apiResource, HttpStatusCode statusCode, RestSharp.Method httpMethod);
}
