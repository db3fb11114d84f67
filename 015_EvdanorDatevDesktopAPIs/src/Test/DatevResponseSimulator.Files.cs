using System.IO;
using System.Net;
using RestSharp;

namespace Evdanor.Datev.DesktopAPIs.Test
{
    /// <summary>
    /// The simulated answers are JSON files in a folder:
    /// {DataFolder}/{SimulatorDataSource}/{HTTP method}/{status code}/{resource}.json,
    /// e.g. ResponseSimulator/DatevAspApiHappe/GET/200/datev/api/dms/v2/domains.json.
    /// </summary>
    public partial class DatevResponseSimulator
    {
        /// <summary>
        /// Folder holding one sub folder per data source; defaults to "ResponseSimulator" beside the program.
        /// </summary>
        public string DataFolder { get; set; } = Path.Combine(AppContext.BaseDirectory, "ResponseSimulator");

        /// <summary>
        /// Returns the content of the file for this resource, status and method, or null when there is none.
        /// </summary>
        public string GetSimulatedResponse(string apiResource, HttpStatusCode statusCode, Method httpMethod)
        {
            string resource = apiResource.Split('?')[0].Trim('/');
            string file = Path.Combine(DataFolder, SimulatorDataSource.ToString(), httpMethod.ToString().ToUpperInvariant(),
                ((int)statusCode).ToString(), resource + ".json");

            if (!File.Exists(file))
            {
                _log.Warn($"GetSimulatedResponse(): no simulated response '{file}'");
                return null;
            }

            _log.Debug($"GetSimulatedResponse(): '{file}'");
            return File.ReadAllText(file);
        }
    }
}
