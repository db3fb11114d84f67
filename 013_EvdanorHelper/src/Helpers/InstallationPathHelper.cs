/*
 * Locates the installed executables of the product suite and keeps the registry's install-path
 * values in sync. Each public Get* method passes an executable name and a registry value name to
 * SearchForPath, which tries a fixed sequence of locations and remembers hits in an in-memory
 * list. The *Path variants strip the file name from that result. Registry reads, file existence
 * checks and elevated registry writes go through injected or default helpers. InitDependencies
 * fills in any that were not supplied during construction, so all three are set before any other
 * member runs.
 */
using Evdanor.Helper.Converters;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Evdanor.Helper.Helpers
{
    public class InstallationPathHelper : IInstallationPathHelper
    {
        #region Fields
        /// <summary>
        /// Two views of the same install-path key; WOW6432Node is where 32-bit processes'
        /// HKLM\SOFTWARE entries land on 64-bit Windows. Lookups read the first key and fall back
        /// to the second, while updates touch both.
        /// </summary>
        private const string REGISTRY_KEY_INSTALLATION_PATH = @"HKEY_LOCAL_MACHINE\SOFTWARE\Contoso Software\evdanor.\InstallPaths";
        private const string REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Contoso Software\evdanor.\InstallPaths";
        /// <summary>
        /// Fixed install folders probed after the registry and the updates folder: the 64-bit
        /// Program Files folder first, then the x86 one.
        /// </summary>
        private const string INSTALL_PATH_X86 = @"C:\Program Files (x86)\Contoso Software\evdanor\";
        private const string INSTALL_PATH_X64 = @"C:\Program Files\Contoso Software\evdanor\";
        /// <summary>
        /// The last two fallbacks in SearchForPath, tried after the working directory: the obsolete
        /// folder first, then the autostart folder.
        /// </summary>
        private const string OBSOLETE_INSTALL_PATH = @"C:\Evdanor\bin\";
        private const string EVDANOR_AUTOSTART_PATH = @"C:\Evdanor\Autostart";

        private readonly ILogger _log;
        /// <summary>
        /// These three stay nullable so a constructor can leave them unset; InitDependencies
        /// replaces any null with a default implementation before the constructor returns.
        /// </summary>
        private IRegistryHelper? _registryHelper;
        private IFileWrapper? _fileWrapper;
        private IEvdanorElevatorHelper? _evdanorElevatorHelper;
        #endregion

        #region Properties
        /// <summary>
        /// Bare file names that are joined onto each candidate folder; they also serve as the keys
        /// of _cache.
        /// </summary>
        public string EvdanorElevatorExe => $"Evdanor.Elevator.exe";
        public string EvdanorKanzleiExe => $"EvdaNor.exe";
        public string EvdanorTransferExe => $"Evdanor.Transfer.exe";
        public string EvdanorUpdaterExe => $"Evdanor.Updater.exe";
        public string EvdanorShutdownExe => $"Evdanor.Shutdown.exe";
        public string DatevSecurePasswdExe => $"DatevSecurePasswd.exe";
        public string EvdanorPinExe => $"EvdanorPin.exe";
        public string EvdanorWindowsUpdatesInstaller => $"Evdanor.WindowsUpdatesInstaller.exe";
        /// <summary>
        /// Probed right after the registry, so a copy staged here is found before the Program Files
        /// installs.
        /// </summary>
        public string UpdatesInstallPath { get; } = @"C:\Evdanor\Evdanor.bin-updates";

        /// <summary>
        /// Forwards to the elevator helper, which is always set once construction finishes.
        /// </summary>
        public string ElevatorExe {
            get => _evdanorElevatorHelper.ElevatorExe;
            set => _evdanorElevatorHelper.ElevatorExe = value;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Builds every collaborator with its default implementation.
        /// </summary>
        public InstallationPathHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");

            InitDependencies();
        }

        /// <summary>
        /// Uses the given registry and file helpers and lets InitDependencies create the default
        /// elevator helper; a null argument throws instead of falling back to a default.
        /// </summary>
        public InstallationPathHelper(ILogger logger, IRegistryHelper registryHelper, IFileWrapper fileWrapper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _registryHelper = registryHelper ?? throw new Exception("IRegistryHelper not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");

            InitDependencies();
        }

        /// <summary>
        /// Uses all given collaborators, so InitDependencies has nothing left to create.
        /// </summary>
        public InstallationPathHelper(ILogger logger, IRegistryHelper registryHelper, IFileWrapper fileWrapper, IEvdanorElevatorHelper evdanorElevatorHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _registryHelper = registryHelper ?? throw new Exception("IRegistryHelper not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            _evdanorElevatorHelper = evdanorElevatorHelper ?? throw new Exception("IEvdanorElevatorHelper not initialized!");

            InitDependencies();
        }
        #endregion

        #region Methods
        #region Init
        /// <summary>
        /// Runs at the end of every constructor. The elevator helper is created last and receives
        /// this instance, so the registry helper and file wrapper are already set when it is handed
        /// over.
        /// </summary>
        private void InitDependencies()
        {
            if (_registryHelper == null)
            {
                _registryHelper = new RegistryHelper(_log);
            }

            if (_fileWrapper == null)
            {
                _fileWrapper = new FileWrapper();
            }

            if (_evdanorElevatorHelper == null)
            {
                _evdanorElevatorHelper = new EvdanorElevatorHelper(_log, new ProcessUtil2(_log), this);
            }
        }
        #endregion

        #region Searchers
        /// <summary>
        /// Maps an executable name to the full path found for it. Lookup is a linear scan, and a
        /// missing name yields a default pair whose Key is null, which is how SearchForPath detects
        /// a miss.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> _cache = new();

        /// <summary>
        /// Search order: cache (skipped when forceSearch is true), the registry value if it names
        /// an existing file, the updates folder, 64-bit Program Files, x86 Program Files, the entry
        /// assembly's folder, the obsolete folder, and the autostart folder. The first hit is
        /// returned. Every hit except a working-directory one is added to the cache, so a
        /// working-directory result is searched again on each call. When nothing is found, it logs
        /// an error and returns null.
        /// </summary>
        private string? SearchForPath(string exeName, string registryValueName, string outputName, bool forceSearch = false)
        {
            string? foundPath;

            if (!forceSearch)
            {
                var foundInCache = _cache.FirstOrDefault(k => k.Key == exeName);
                if (foundInCache.Key != null)
                {
                    return foundInCache.Value;
                }
            }

            // A registry value is accepted only when the file it names exists; otherwise the
            // search moves on to the folders.
            if (SearchKeyInRegistry(registryValueName, out foundPath) && _fileWrapper.Exists(foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            if (SearchInBinUpdatesDirectory(exeName, out foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            if (SearchInDefaultPathX64(exeName, out foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            if (SearchInDefaultPathX86(exeName, out foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            // Not added to the cache, unlike the other locations.
            if (SearchInWorkingDirectory(exeName, out foundPath))
            {
                return foundPath;
            }

            if (SearchInObsoletePath(exeName, out foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            if (SearchInAutostartPath(exeName, out foundPath))
            {
                _cache.Add(new KeyValuePair<string, string>(exeName, foundPath));
                return foundPath;
            }

            // At this point foundPath holds the last candidate tried, the autostart path.
            _log.Error($"exe file of {outputName} not found ('{foundPath}')");

            return default;
        }

        /// <summary>
        /// Each Get* passes the exe name (used as cache key and file name), the registry value
        /// name, and the name used in the not-found log message.
        /// </summary>
        public string? GetEvdanorElevator() => SearchForPath(EvdanorElevatorExe, "evdanor.Elevator", "evdanor.Elevator");

        /// <summary>
        /// Path.GetDirectoryName returns null for null, so each *Path variant returns null when its
        /// executable is not found.
        /// </summary>
        public string? GetEvdanorElevatorPath() => Path.GetDirectoryName(GetEvdanorElevator());

        public string? GetDatevPinToolInstaller() => SearchForPath(DatevSecurePasswdExe, "", "PIN Tool");

        public string? GetEvdanorPin() => SearchForPath(EvdanorPinExe, "evdanor.Pin", "evdanor.Pin");

        public string? GetEvdanorPinPath() => Path.GetDirectoryName(GetEvdanorPin());

        public string? GetEvdanorWindowsUpdatesInstaller() => SearchForPath(EvdanorWindowsUpdatesInstaller, "evdanor.WindowsUpdatesInstaller", "evdanor.WindowsUpdatesInstaller");

        public string? GetEvdanorKanzlei() => SearchForPath(EvdanorKanzleiExe, "evdanor.Kanzlei", "evdanor.Kanzlei");

        public string? GetEvdanorKanzleiPath() => Path.GetDirectoryName(GetEvdanorKanzlei());

        public string? GetEvdanorTransfer() => SearchForPath(EvdanorTransferExe, "evdanor.Transfer", "evdanor.Transfer");

        public string? GetEvdanorTransferPath() => Path.GetDirectoryName(GetEvdanorTransfer());

        public string? GetEvdanorUpdater() => SearchForPath(EvdanorUpdaterExe, "evdanor.Updater", "evdanor.Updater");

        public string? GetEvdanorUpdaterPath() => Path.GetDirectoryName(GetEvdanorUpdater());

        public string? GetEvdanorShutdown() => SearchForPath(EvdanorShutdownExe, "evdanor.Shutdown", "evdanor.Shutdown");

        public string? GetEvdanorShutdownPath() => Path.GetDirectoryName(GetEvdanorShutdown());
        #endregion

        #region Sub-Searchers
        /// <summary>
        /// Reads the value from the native key, and reads the WOW6432Node key only if the first
        /// produced no non-null value. Returns true only for a non-null value; when it returns
        /// false, path may be null or left empty.
        /// </summary>
        private bool SearchKeyInRegistry(string registryValueName, out string? path)
        {
            bool pathFound = false;
            path = string.Empty;

            if (_registryHelper.TryGetRegistryValue(REGISTRY_KEY_INSTALLATION_PATH, registryValueName, string.Empty, out string? path32))
            {
                path = path32;

                if (path32 != null)
                {
                    pathFound = true;
                }
            }

            if (!pathFound && _registryHelper.TryGetRegistryValue(REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE, registryValueName, string.Empty, out string? path64))
            {
                path = path64;

                if (path64 != null)
                {
                    pathFound = true;
                }
            }

            return pathFound;
        }

        /// <summary>
        /// Each sub-searcher sets path to its candidate even on a miss and reports only whether
        /// that file exists.
        /// </summary>
        private bool SearchInBinUpdatesDirectory(string exeName, out string path)
        {
            path = Path.Combine(UpdatesInstallPath, exeName);
            
            return _fileWrapper.Exists(path);
        }

        private bool SearchInWorkingDirectory(string exeName, out string path)
        {
            string workingDirectory = GetWorkingDirectory();

            path = Path.Combine(workingDirectory, exeName);
            
            return _fileWrapper.Exists(path);
        }

        private bool SearchInDefaultPathX64(string exeName, out string path)
        {
            path = GetDefaultPathX64(exeName);

            return _fileWrapper.Exists(path);
        }

        /// <summary>
        /// Checks with System.IO.File.Exists instead of the injected file wrapper, so a substituted
        /// wrapper does not affect this step.
        /// </summary>
        private bool SearchInDefaultPathX86(string exeName, out string path)
        {
            path = GetDefaultPathX86(exeName);
            
            return File.Exists(path);
        }

        private bool SearchInObsoletePath(string exeName, out string path)
        {
            path = GetObsoletePath(exeName);
            
            return _fileWrapper.Exists(path);
        }

        private bool SearchInAutostartPath(string exeName, out string path)
        {
            path = GetAutostartPath(exeName);
            
            return _fileWrapper.Exists(path);
        }
        #endregion

        #region Paths
        /// <summary>
        /// Returns the folder of the entry assembly, or of this assembly when GetEntryAssembly
        /// returns null, with a trailing separator: an entry assembly at C:\App\Tool.exe gives
        /// C:\App\.
        /// </summary>
        public string GetWorkingDirectory() => Path.GetDirectoryName((Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly())!.Location) + Path.DirectorySeparatorChar;

        private string GetDefaultPathX86(string exeName) => Path.Combine(INSTALL_PATH_X86, exeName);

        private string GetDefaultPathX64(string exeName) => Path.Combine(INSTALL_PATH_X64, exeName);

        private string GetObsoletePath(string exeName) => Path.Combine(OBSOLETE_INSTALL_PATH, exeName);

        private string GetAutostartPath(string exeName) => Path.Combine(EVDANOR_AUTOSTART_PATH, exeName);
        #endregion

        #region Modifying Registry
        /// <summary>
        /// Changes registryValueName in each of the two install-path keys independently, but only
        /// where a lookup of that value already succeeds with a non-null result; a missing value is
        /// not created. With useElevator the change goes through the elevator helper, otherwise it
        /// is written directly and the result is logged. Returns true in every case, so the result
        /// does not show whether anything was written.
        /// </summary>
        public bool UpdateRegistryValue(string registryValueName, string value, bool useElevator = true)
        {
            _log.Verbose("UpdateRegistryValue()");

            _log.Verbose($"search in registry key: {REGISTRY_KEY_INSTALLATION_PATH}, registryValueName: '{registryValueName}', useElevator: '{useElevator}' )", Logging.Models.Enums.VerbosityLevel.Medium);

            if (_registryHelper.TryGetRegistryValue(REGISTRY_KEY_INSTALLATION_PATH, registryValueName, string.Empty, out string? path32) && path32 != null)
            {
                if (useElevator)
                {
                    _evdanorElevatorHelper.ModifyRegistryWithElevator(RegistryModifyMode.Change, REGISTRY_KEY_INSTALLATION_PATH, registryValueName, value, RegistryValueKind.String, RegistryView.Default);
                }
                else
                {
                    bool res32 = _registryHelper.TrySetRegistryKey(REGISTRY_KEY_INSTALLATION_PATH, registryValueName, value);
                    _log.Result(res32, "TrySetRegistryKey");
                }
            }

            _log.Verbose($"search in registry key: {REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE}, registryValueName: '{registryValueName}' )", Logging.Models.Enums.VerbosityLevel.Medium);

            // Checked even when the native key was just updated, so both views receive the new
            // value.
            if (_registryHelper.TryGetRegistryValue(REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE, registryValueName, string.Empty, out string? path64) && path64 != null)
            {
                if (useElevator)
                {
                        _evdanorElevatorHelper.ModifyRegistryWithElevator(RegistryModifyMode.Change, REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE, registryValueName, value, RegistryValueKind.String, RegistryView.Default);
                }
                else
                {
                    bool res64 = _registryHelper.TrySetRegistryKey(REGISTRY_KEY_INSTALLATION_PATH_WOW6432_NODE, registryValueName, value);
                    _log.Result(res64, "TrySetRegistryKey");
                }
            }

            return true;
        }
        #endregion
        #endregion
    }
}
