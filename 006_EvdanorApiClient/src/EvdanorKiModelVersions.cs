/*
 * Loads a JSON description of AI model versions and service dependencies through the base class's
 * ReadJsonFile and keeps the parsed OsirisSetup in a field that every query reads. ReadJsonFile
 * must run before the queries return downloaded data; until then they work on a freshly
 * constructed OsirisSetup. GetAvailableModelVersions lists entries for the given hardware id ahead
 * of the default entries, and returns the defaults alone when no id is given or none match.
 */
using Evdanor.ApiClient.Interfaces;
using Evdanor.Helper.Components;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Models.Models.Ki;

namespace Evdanor.ApiClient
{
    public class EvdanorKiModelVersions : SupportDownloadsBase, IEvdanorKiModelVersions
    {
        #region Private Fields

        private const string DEBUG_JSON_FILE = @"C:\Evdanor\debug\predictVersions2.json";

        private readonly ILogger _log;
        private readonly IJsonHelper _jsonHelper;

        private static IEnumerable<string> JsonAvailableDownloadsUrls =>
                    [
                        @"https://support.vendor.example/static/kiSetup/predictVersions2.json",
                    ];

        /// <summary>
        /// Starts as a constructed instance so that queries made before ReadJsonFile work on an
        /// object rather than null; ReadJsonFile replaces it with whatever the base reader outputs.
        /// </summary>
        private OsirisSetup _osirisSetup = new();

        #endregion Private Fields

        #region Constructors

        public EvdanorKiModelVersions(ILogger logger) : base(logger)
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
            // Only this constructor builds its own JsonHelper, and the base class receives just
            // the logger.
            _jsonHelper = new JsonHelper(_log, 5000);
        }

        public EvdanorKiModelVersions(ILogger logger, IJsonHelper jsonHelper) : base(logger, jsonHelper, new FileWrapper())
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
            _jsonHelper = jsonHelper ?? throw new Exception($"{nameof(IJsonHelper)} not initialized!");
        }

        public EvdanorKiModelVersions(ILogger logger, IJsonHelper jsonHelper, IFileWrapper fileWrapper) : base(logger, jsonHelper, fileWrapper)
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
            _jsonHelper = jsonHelper ?? throw new Exception($"{nameof(IJsonHelper)} not initialized!");
        }

        #endregion Constructors

        #region Public Methods

        public bool ReadJsonFile()
        {
            _log.Info(nameof(ReadJsonFile) + "()");
            // The base reader's output is stored whether or not the read succeeded, and the raw
            // jsonString is not used.
            bool isReadSuccessfull = base.ReadJsonFile(JsonAvailableDownloadsUrls, DEBUG_JSON_FILE, out string jsonString, out OsirisSetup? downloads);
            _osirisSetup = downloads;
            return isReadSuccessfull;
        }

        public IEnumerable<ModelData> GetAvailableModelVersions(string? hardwareId = null)
        {
            List<ModelData> availableVersions = [];

            // Example: for hardware id "H1" with two matching customer entries and three defaults,
            // the result has five entries with the customer ones first. For a null, empty or
            // unmatched id it has only the three defaults.
            if (!string.IsNullOrEmpty(hardwareId))
            {
                availableVersions = [.. GetCustomerModelVersions(hardwareId)];
            }
            if (string.IsNullOrEmpty(hardwareId) || availableVersions.Count == 0)
            {
                availableVersions = [.. GetStandardModelVersions()];
            }
            else
            {
                List<ModelData> availableStandardVersions = [.. GetStandardModelVersions()];
                availableVersions.AddRange(availableStandardVersions);
            }

            return availableVersions;
        }

        /// <summary>
        /// Flattens the Default lists of all OsirisModels entries into one sequence, keeping their
        /// order.
        /// </summary>
        private IEnumerable<ModelData> GetStandardModelVersions() => _osirisSetup.OsirisModels.SelectMany(v => v.Default);

        /// <summary>
        /// Keeps only customer entries whose HardwareId equals the given id under ordinal,
        /// case-sensitive string equality.
        /// </summary>
        private IEnumerable<ModelData> GetCustomerModelVersions(string hardwareId) => _osirisSetup.OsirisModels.SelectMany(v => v.Customers.Where(m => m.HardwareId == hardwareId));

        /// <summary>
        /// ToList returns a new list, so callers can change it without touching the stored setup.
        /// </summary>
        public IEnumerable<OsirisDownloadFile> GetAvailableServiceVersions() => _osirisSetup.OsirisDependencies.ToList();

        #endregion Public Methods
    }
}
