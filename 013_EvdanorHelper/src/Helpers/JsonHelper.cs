/*
 * Downloads JSON text from a list of fallback URLs and deserializes it with Newtonsoft.Json.
 * Downloads use a WebClient subclass that applies TimeoutMs to each request. Download and parse
 * failures are logged and turned into a false result or a new T instead of an exception.
 */
using Newtonsoft.Json;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using System;
using System.Collections.Generic;
using System.Net;

namespace Evdanor.Helper.Helpers
{
    public class JsonHelper : IJsonHelper
    {
        #region Properties
        /// <summary>
        /// In milliseconds; the default of 100000 is 100 seconds, and it applies to each URL
        /// attempt separately.
        /// </summary>
        public int TimeoutMs { get; set; } = 100000;
        #endregion

        private readonly ILogger _log;
        #region Constructors
        public JsonHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        public JsonHelper(ILogger logger, int timeoutMs) : this(logger)
        {
            TimeoutMs = timeoutMs;
        }
        #endregion

        #region Methods
        #region Downloader
        /// <summary>
        /// Tries the URLs in order and stops at the first one that downloads. If none succeeds,
        /// including when the list is empty, jsonContent is empty and the result is false; an
        /// exception while enumerating the list is logged the same way.
        /// </summary>
        public bool TryDownloadJson(IEnumerable<string> urls, out string jsonContent)
        {
            jsonContent = string.Empty;

            try
            {
                foreach (string url in urls)
                {
                    if (TryReadJson(url, out jsonContent))
                    {
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
            }

            return false;
        }

        /// <summary>
        /// A fresh client is created per URL so the current TimeoutMs is used; content stays empty
        /// when the download throws.
        /// </summary>
        private bool TryReadJson(string url, out string content)
        {
            content = string.Empty;

            using WebClientWithTimeout client = new()
            {
                TimeoutMs = TimeoutMs
            };

            _log.Debug($"Downloading json from '{url}' (timeout: {TimeoutMs}ms)");

            try
            {
                content = client.DownloadString(url);
            }
            catch (Exception e)
            {
                _log.Error($"Downloading json from '{url}' FAILED! Message '{e.Message}'");
                _log.Exception(e);

                return false;
            }

            return true;
        }
        #endregion

        #region Parser
        /// <summary>
        /// Empty input and any deserialization exception both give a new T, so callers cannot tell
        /// either case from an empty object.
        /// </summary>
        public T TryParseJson<T>(string jsonData) where T : new()
        {
            if (jsonData == string.Empty)
            {
                return new T();
            }

            try
            {
                return JsonConvert.DeserializeObject<T>(jsonData);
            }
            catch (Exception e)
            {
                _log.Exception(e);

                return new T();
            }
        }
        #endregion
        #endregion

        #region Helper
        private class WebClientWithTimeout : WebClient
        {
            public int TimeoutMs { get; set; } = 100000;

            /// <summary>
            /// Sets the connect and read/write timeouts only for an HttpWebRequest; other request
            /// types keep their defaults.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address)
            {
                var wr = base.GetWebRequest(address);

                if (wr is HttpWebRequest webRequest)
                {
                    webRequest.Timeout = TimeoutMs;
                    webRequest.ReadWriteTimeout = TimeoutMs;
                }

                return wr;
            }
        }
        #endregion
    }
}
