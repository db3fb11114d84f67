/*
 * Loads, saves and watches one XML configuration file kept in a per-user storage folder, and
 * exposes the loaded object through a static property. LoadConfig writes a default file when none
 * exists, reads the file, and subscribes to the users and workflows collections so that any change
 * writes the file back. Every save first reads the settings still on disk, so OnConfigSaved
 * subscribers receive the old and the new settings. Features and registers are found by scanning
 * the loaded assemblies for concrete implementations and creating instances of them. Features are
 * then activated from license values in Configuration, so a configuration must be loaded before
 * GetEvdanorFeaturesFromConfig runs.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Models;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Config.Interfaces;
using Evdanor.Models.Interfaces.Register;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace Evdanor.Config.Configuration
{
    public static class Configurator
    {
        private static readonly string _programDataPath = StoragePath.GetInstance().GetPath(PathType.UserStorage, "Evdanor", true, true);
        public static ILogger _log = new Evdanor.Logging.Logger();
        private static ILicenseHelper _licenseHelper = new LicenseHelper(_log);
        private static readonly string _drarodorProgramDataDir = StoragePath.GetInstance().GetPath(PathType.UserStorage);
        private static readonly string _evdanorProgramDataDir = _drarodorProgramDataDir + @"evdanor\";
        private static string _xmlFile = "evdanor_config.xml";
        public static System.Action<Settings, Settings>? OnConfigSaved;
        private static ConfigFile<Evdanor.Config.Models.Configuration>? _configFile;
        /// <summary>
        /// The wrapper is created once, on first access, for the path that XmlPath returns at that
        /// moment.
        /// </summary>
        private static IConfigFile<Evdanor.Config.Models.Configuration> ConfigFile => _configFile ??= new ConfigFile<Evdanor.Config.Models.Configuration>(_log, XmlPath);
        public static string XmlPath
        {
            // The directory field already ends in a backslash, so plain concatenation yields a
            // full file path.
            get { return _evdanorProgramDataDir + _xmlFile; }
        }

        /// <summary>
        /// If accessible, it will contain all Evdanor.Models.Interfaces.IEvdanorFeatures with all known features
        /// </summary>
        public static List<IEvdanorFeature>? EvdanorFeatures { get; private set; }
        /// <summary>
        /// Holds the object from the last LoadConfig; the parameterless SaveConfig and both
        /// collection handlers write this instance.
        /// </summary>
        public static Evdanor.Config.Models.Configuration Configuration { get; set; }

        /// <summary>
        /// Loads config from file into Config.Config and returns the object
        /// </summary>
        /// <returns>The current config</returns>
        public static Evdanor.Config.Models.Configuration LoadConfig(bool updatePaths = false)
        {
            // A failure to create the directory is only logged, so creating the default file is
            // still attempted.
            if (!File.Exists(XmlPath))
            {
                try
                {
                    Directory.CreateDirectory(_evdanorProgramDataDir);
                }
                catch (Exception ex)
                {
                    _log.Exception(ex);
                }
                CreateDefaultConfig();
            }

            // A null result from the loader becomes an IOException, so this method never stores or
            // returns a null configuration.
            Configuration = ConfigFile.Load() ?? throw new IOException("evdanor_config.xml could not be read.");

            // Any add, remove or replace in these collections saves the whole configuration right
            // away.
            Configuration.Users.CollectionChanged += UsersOnCollectionChanged;
            Configuration.Workflows.CollectionChanged += WorkflowsOnCollectionChanged;

            // The assembly scan runs only when no feature list exists yet or when updatePaths is
            // true; IsConfigReadable passes true.
            if (EvdanorFeatures == null || updatePaths)
            {
                EvdanorFeatures = GetEvdanorFeaturesFromConfig();
            }

            return Configuration;
        }

        public static void SaveConfig(Evdanor.Config.Models.Configuration cfg)
        {
            // The old settings must be read before Save, because afterwards the file holds the new
            // values; they are null when the file is missing or unreadable, as on the first
            // default save.
            var oldSettings = ReadSettingsFromDisk();
            ConfigFile.Save(cfg);
            try
            {
                // Exceptions from subscribers are swallowed, so a failing handler cannot interrupt
                // a save that has already been written.
                OnConfigSaved?.Invoke(oldSettings, cfg?.Settings);
            }
            catch { /* best-effort notification */ }
        }

        public static void SaveConfig()
        {
            var oldSettings = ReadSettingsFromDisk();
            ConfigFile.Save(Configuration);
            try
            {
                OnConfigSaved?.Invoke(oldSettings, Configuration?.Settings);
            }
            catch { /* best-effort notification */ }
        }

        /// <summary>
        /// Deserializes a separate copy from disk instead of using Configuration, which may already
        /// hold the edited values; any read or parse error yields null.
        /// </summary>
        private static Settings? ReadSettingsFromDisk()
        {
            try
            {
                if (!File.Exists(XmlPath)) return null;
                var xml = File.ReadAllText(XmlPath);
                var serializer = new Helpers.Serializer(_log);
                var cfg = serializer.Deserialize<Evdanor.Config.Models.Configuration>(xml);
                return cfg?.Settings;
            }
            catch
            {
                return null;
            }
        }

        public static bool ConfigFileExists()
        {
            return File.Exists(XmlPath);
        }

        private static void CreateDefaultConfig()
        {
            _log.Info($"CreateDefaultConfig()");
            var defaultConfigTransfer = new DefaultConfig();
            // This goes through SaveConfig, so OnConfigSaved fires with null old settings because
            // no file exists yet.
            SaveConfig(defaultConfigTransfer.CreateDefaultConfig());
        }

        public static bool IsConfigReadable()
        {
            try
            {
                // Any load failure, including the IOException for a null result, is caught below
                // and reported as false; a successful call also refreshes Configuration and the
                // feature list.
                var configSettings = LoadConfig(true);
                //configSettings could still be null
                if (configSettings.ConfigVersion == null)
                { }
            }
            catch (Exception ex)
            {
                _log.Fatal($"evdanor_config.xml not readable/serializable!");
                _log.Exception(ex);
                return false;
            }
            return true;
        }

        private static void WorkflowsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            SaveConfig(Configuration);
        }

        private static void UsersOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            SaveConfig(Configuration);
        }

        public static List<IRegister> GetAllRegistersFromAssembly()
        {
            return GetTypesByInterface<IRegister>().ToList();
        }

        /// <summary>
        /// Keeps each non-interface, non-abstract type assignable to T and creates it through its
        /// parameterless constructor; a matching type without one makes Activator throw, which ends
        /// the whole scan.
        /// </summary>
        private static IEnumerable<T> GetTypesByInterface<T>() where T : class
        {
            List<T> types = new();
            var allAssemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            _log.Debug("Assemblies found: " + allAssemblies.Count());
            var allAssemblyTypes = allAssemblies
                .SelectMany(s => s.GetLoadableTypes())
            .ToList();
            _log.Debug("Assembly types found: " + allAssemblyTypes.Count());
            var filteredTypes = allAssemblyTypes
                .Where(q => typeof(T).IsAssignableFrom(q) && !q.IsInterface && !q.IsAbstract)
                .ToList();
            _log.Debug("Interfaces found: " + filteredTypes.Count());
            foreach (var type in filteredTypes)
            {
                var instance = Activator.CreateInstance(type) as T;
                if (instance != null)
                {
                    types.Add(instance);
                }
            }
            return types;
        }

        /// <summary>
        /// Salt, user name and password are written back to back through StreamWriter's default
        /// UTF-8 encoding, then derived with PBKDF2-SHA256 over 100000 iterations into 20 bytes,
        /// using salt plus user name as the PBKDF2 salt; for salt "s", user "u" and password "p",
        /// the input is the bytes of "sup" and the salt is the bytes of "su".
        /// </summary>
        public static byte[] GetPasswordHash(string username, string password, string salt)
        {
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(salt);
                    writer.Write(username);
                    writer.Write(password);
                    writer.Flush();
                    // The bytes are copied after Flush and before the writer is disposed, because
                    // disposing the writer also closes the stream.
                    bytes = stream.ToArray();
                }
            }
            var hash = Rfc2898DeriveBytes.Pbkdf2(bytes, Encoding.UTF8.GetBytes(salt + username), 100000, HashAlgorithmName.SHA256, 20);
            return hash;
        }

        public static void MoveOldConfigs()
        {
            _log.Info($"MoveOldConfigs()");
            string bakupDir = _programDataPath + @"ConfigBackups";
            try
            {
                //Backupdirectory create
                if (!Directory.Exists(bakupDir))
                {
                    Directory.CreateDirectory(bakupDir);
                }

                // Each file matching the versioned name pattern in the storage folder is moved
                // into ConfigBackups.
                var oldConfigs = Directory.EnumerateFiles(_programDataPath, "evdanor_configV*.xml");
                foreach (string oldConfig in oldConfigs)
                {
                    string newFileName = bakupDir + System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileName(oldConfig);
                    if (File.Exists(newFileName))
                    {
                        // On a name clash, a timestamp is put before the extension, giving
                        // name__yyyy-MM-dd_HH-mm-ss.xml; any Move failure is logged and stops the
                        // remaining moves.
                        newFileName = System.IO.Path.GetFileNameWithoutExtension(newFileName) + "__" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + System.IO.Path.GetExtension(newFileName);
                        newFileName = bakupDir + System.IO.Path.DirectorySeparatorChar + newFileName;
                    }
                    File.Move(oldConfig, newFileName);
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }

        public static List<IEvdanorFeature> GetEvdanorFeaturesFromConfig()
        {
            var features = GetTypesByInterface<IEvdanorFeature>().ToList();

            // The license helper turns FeatureId into a string, and each feature takes the
            // character at its FeatureIndex as its activation value; if that string were "101",
            // index 1 would get "0" and index 5 would be skipped, leaving that feature
            // unactivated.
            uint featureId = (uint)Configuration.FeatureId;
            string licenseActivet = _licenseHelper.ConvertToFeatureBinary(featureId);
            foreach (var item in features)
            {
                if (item.FeatureIndex < licenseActivet.Length)
                {
                    // ExpirationDate is passed to DateTime's constructor as a tick count.
                    item.Activate(new DateTime(Configuration.ExpirationDate), licenseActivet[item.FeatureIndex].ToString());
                }
            }
            return features;
        }
    }
}
