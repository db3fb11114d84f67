using System;
using System.Collections.Generic;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Components
{
    /// <summary>
    /// Base for components that fetch support data as JSON and parse it into a model type.
    /// </summary>
    public abstract class SupportDownloadsBase
    {
        private readonly ILogger _log;
        private readonly IJsonHelper _jsonHelper;
        private readonly IFileWrapper _fileWrapper;

        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="logger"></param>
        protected SupportDownloadsBase(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            // The second argument is passed to JsonHelper as 5000; the code here does not show
            // what it limits.
            _jsonHelper = new JsonHelper(_log, 5000);
            _fileWrapper = new FileWrapper();
        }

        /// <summary>
        ///     Ctor
        /// </summary>
        protected SupportDownloadsBase(ILogger logger, IJsonHelper jsonHelper, IFileWrapper fileWrapper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _jsonHelper = jsonHelper ?? throw new Exception("IJsonHelper not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        }

	    /// <summary>
        ///     Read support information from given <see cref="IEnumerable{string}" /> download urls.
        ///     The information is provided as json file which will be parsed and returned as <see cref="T" />.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="downloadUrls"></param>
        /// <param name="jsonContent"></param>
        /// <param name="parsedObject"></param>
        /// <returns></returns>
        protected bool ReadJsonFile<T>(IEnumerable<string> downloadUrls, string? debugOnlyLocalFile, out string? jsonContent, out T? parsedObject)
            where T : class, new()
        {
            // The result reports only whether the download worked; parsedObject can still be null
            // when the content does not parse.
            _log.Info($"ReadJsonFile()");

            var isDownloadSuccessful = ReadJsonFromWeb(downloadUrls, out jsonContent);

            // Parse the json content to type T. If json file is corrupt return null.
            parsedObject = _jsonHelper.TryParseJson<T>(jsonContent);

            return isDownloadSuccessful;
        }

        /// <summary>
        /// Succeeds as soon as TryDownloadJson reports success for the given URLs; the content
        /// stays null otherwise.
        /// </summary>
        private bool ReadJsonFromWeb(IEnumerable<string> downloadUrls, out string? jsonContent)
        {
            jsonContent = null;

            // Try to download json content from urls
            return _jsonHelper.TryDownloadJson(downloadUrls, out jsonContent);
        }

        /// <summary>
        /// Returns false when the file does not exist, leaving the content null.
        /// </summary>
        private bool ReadJsonFromFile(string jsonFile, out string? jsonContent)
        {
            jsonContent = null;

            // Read support information from file declared in evdanor.json
            if (_fileWrapper.Exists(jsonFile))
            {
                _log.Warn($"*** DEBUG ONLY *** - ReadJsonFromFile( '{jsonFile}' )");
                jsonContent = _fileWrapper.ReadAllText(jsonFile);
                return true;
            }

            return false;
        }
    }
}
