/*
 * Stores one settings object of type T in a file and reads it back, leaving the text format to
 * Helpers.Serializer. Load and CreateConfigIfNotExists both set ConfigSettings, so it holds the
 * last object loaded or created. Save writes whatever object it is given through _save, which
 * first creates the target directory. Access errors are logged and rethrown, and most other
 * failures are logged and absorbed, so callers must check Load's result for null.
 */
using Evdanor.Config.Interfaces;
using Evdanor.Logging.Interfaces;
using System;
using System.IO;

namespace Evdanor.Config.Configuration
{
    public class ConfigFile<T> : IConfigFile<T> where T : class, new()
    {
        private readonly ILogger _log;
        private readonly string _configFileName;

        public string ConfigFileName
        {
            get { return _configFileName; }
        }

        public T ConfigSettings { get; set; }

        public ConfigFile(ILogger log, string fileName)
        {
            // The logger is required because every error path writes to it; the file name is
            // stored without any check.
            if(log == null) {
                throw new Exception("ILogger not initialized!");
            }
            _log = log;
            _configFileName = fileName;
        }

        /// <summary>
        /// An existing file is left as it is and is not read. Only a missing file is written, from
        /// ConfigSettings, or from a fresh new T() when ConfigSettings is null.
        /// </summary>
        public void CreateConfigIfNotExists()
        {
            if (!File.Exists(_configFileName))
            {
                if (ConfigSettings == null)
                {
                    this.ConfigSettings = new T();
                }
                this.Save(ConfigSettings);
            }
        }

        public T Load()
        {
            T configSettings = null;
            var serializer = new Helpers.Serializer(_log);

            string xml;
            try
            {
                xml = File.ReadAllText(_configFileName);
            }
            catch (UnauthorizedAccessException ex)
            {
                _log.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                // Any other read failure, such as a missing file, is logged and returns null, and
                // ConfigSettings keeps its previous value.
                _log.Exception(ex);
                return null;
            }

            configSettings = serializer.Deserialize<T>(xml);

            this.ConfigSettings = configSettings;

            return ConfigSettings;
        }

        public void Save(T configSettings)
        {
            try
            {
                _save(configSettings);
            }
            catch (UnauthorizedAccessException ex)
            {
                _log.Exception(ex);
                throw;
            }
            catch (InvalidOperationException ex)
            {

                _log.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {

                // Any other exception is logged and swallowed, so a failed write returns normally
                // to the caller.
                _log.Exception(ex);
            }
        }

        private void _save(T configSettings)
        {
            // For a bare name such as "settings.cfg" this is "" and no directory is made. For
            // "conf/settings.cfg" it is "conf", which is created if absent. A null result reaches
            // the throw below, and Save rethrows it.
            var fileInfo = Path.GetDirectoryName(_configFileName);
            if (fileInfo != "" && !Directory.Exists(fileInfo))
            {
                Directory.CreateDirectory(fileInfo ?? throw new InvalidOperationException());
            }
            var serializer = new Helpers.Serializer(_log);

            string sConfig = serializer.Serialize(configSettings);

            File.WriteAllText(_configFileName, sConfig);
        }


        /// <summary>
        /// Returns its first argument unchanged; the second argument is not read.
        /// </summary>
        private T _setDefaults(T initialTransferConfigSettings, T parsedTransferConfigSettings)
        {
            return initialTransferConfigSettings;
        }
    }
}
