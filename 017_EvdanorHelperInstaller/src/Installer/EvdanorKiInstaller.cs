/*
 * Abstract base for the KI installers that adds file helpers which report success as a bool
 * instead of throwing. AddVersionTxtFile creates the target folder and writes a version string
 * into a text file there. On an access error it clears a read-only flag and retries once, then
 * falls back to a per-path file under the common application data folder. The two delete helpers
 * remove a file or a folder only if it exists, and they count a missing target as success. File
 * and directory access goes through the injected wrappers, except the attribute handling in the
 * recovery path, which uses System.IO.File directly.
 */
using System;
using System.IO;

using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;

using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer
{
    public abstract class EvdanorKiInstaller : DependencyInstaller
    {
        protected EvdanorKiInstaller(ILogger logger)
            : base(logger)
        {
        }

        protected EvdanorKiInstaller(
            ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IDirectoryWrapper directoryWrapper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper)
            : base(logger, directoryWrapper, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }

        /// <summary>
        /// Schreibt version.txt Datei
        /// </summary>
        public bool AddVersionTxtFile(string path, string version, string versionTxtFileName = "version.txt")
        {
            _log.Info($"{nameof(AddVersionTxtFile)}( path: '{path}', version: '{version}')");

            // The path is built outside the try block, so every catch handler below can log and
            // reuse it.
            string versionFilePath = System.IO.Path.Combine(path, versionTxtFileName);

            try
            {
                // The folder is created first so that the write does not fail because the target
                // directory is missing.
                _directoryWrapper.CreateDirectory(path);
                _fileWrapper.WriteAllText(versionFilePath, version);
                return true;
            }
            catch (UnauthorizedAccessException accessException)
            {
                // Common cause: file is read-only. Try to clear the attribute and retry once.
                _log.Warn($"No write permission for version file '{versionFilePath}'. Trying recovery ...");
                _log.Exception(accessException);

                try
                {
                    // Only the ReadOnly bit is cleared and every other attribute is kept. If the
                    // file does not exist, the retry write still runs, and any failure falls
                    // through to the fallback location.
                    if (File.Exists(versionFilePath))
                    {
                        var attributes = File.GetAttributes(versionFilePath);
                        if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            File.SetAttributes(versionFilePath, attributes & ~FileAttributes.ReadOnly);
                        }
                    }

                    _fileWrapper.WriteAllText(versionFilePath, version);
                    _log.Warn($"Recovered version file write after clearing read-only flag: '{versionFilePath}'");
                    return true;
                }
                catch (Exception retryException)
                {
                    _log.Warn($"Retry write failed for '{versionFilePath}'. Using fallback location ...");
                    _log.Exception(retryException);
                }

                try
                {
                    // Last resort for locked down environments: write to a path users are generally allowed to write to.
                    string fallbackDirectory = System.IO.Path.Combine(
                        Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                        "Example Vendor",
                        "evdanor.KI",
                        "version-fallback");

                    _directoryWrapper.CreateDirectory(fallbackDirectory);
                    // Colons and both kinds of slash become underscores, so the whole target path
                    // turns into one file-name prefix. For example, path C:\Apps\Ki with the
                    // default name gives C__Apps_Ki_version.txt.
                    string safePathKey = (path ?? "unknown").Replace(":", "_").Replace("\\", "_").Replace("/", "_");
                    string fallbackFile = System.IO.Path.Combine(fallbackDirectory, safePathKey + "_" + versionTxtFileName);
                    _fileWrapper.WriteAllText(fallbackFile, version);
                    _log.Warn($"Version file written to fallback location: '{fallbackFile}'");
                    // True here means the version landed in the fallback file, not at the
                    // requested path; callers cannot tell these two outcomes apart from the return
                    // value.
                    return true;
                }
                catch (Exception fallbackException)
                {
                    _log.Exception(fallbackException);
                    return false;
                }
            }
            catch (Exception e)
            {
                // Other exceptions, such as a general IO error, skip both recovery steps and
                // return false at once.
                _log.Exception(e);
                return false;
            }
        }

        /// <summary>
        /// Returns true both when the file was deleted and when there was no file; only an
        /// exception while checking or deleting gives false.
        /// </summary>
        protected bool TryDeleteFileIfExists(string file)
        {
            _log.Info($"{nameof(TryDeleteFileIfExists)}( file: '{file}' )");
            try
            {
                if (_fileWrapper.Exists(file))
                {
                    _fileWrapper.Delete(file);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Works like TryDeleteFileIfExists for folders: a missing folder counts as success, and an
        /// exception is logged and gives false.
        /// </summary>
        protected bool TryDeleteFolderIfExists(string path)
        {
            _log.Info($"{nameof(TryDeleteFolderIfExists)}( path: '{path}' )");
            try
            {
                if (_directoryWrapper.Exists(path))
                {
                    _directoryWrapper.Delete(path, true);
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
            return true;
        }
    }
}
