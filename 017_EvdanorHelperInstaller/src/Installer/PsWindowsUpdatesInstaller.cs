/*
 * Installs the PSWindowsUpdate PowerShell module for the current user. The module counts as
 * installed when Get-Module -ListAvailable reports it. Otherwise the downloaded archive is
 * extracted into the module folder under the user's Documents\WindowsPowerShell\Modules. The
 * module is then imported in an in-process PowerShell instance to check that it loads. Both steps
 * log any exception and return false for it.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using System.Threading.Tasks;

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
    public class PsWindowsUpdatesInstaller : DependencyInstaller, IDependencyInstaller
    {
#pragma warning disable IDE1006 // Benennungsstile
        protected override string DownloadFileName => System.IO.Path.Combine(InstallerOptions.Folders.DownloadFolder, System.IO.Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

        protected override bool RunInstall => true;

        public PsWindowsUpdatesInstaller(
            ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper) : base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }

        protected override bool IsInstalledAndUpToDate()
        {
            _log.Info("CheckIfModuleExists" + "()");

            try
            {
                // Each check uses its own PowerShell instance, which the using block disposes
                // afterwards.
                using (PowerShell powerShell = PowerShell.Create())
                {
                    string moduleName = "PSWindowsUpdate";
                    powerShell.AddScript("Get-Module -ListAvailable -Name " + moduleName);
                    Collection<PSObject> results = powerShell.Invoke();

                    foreach (PSObject pSObject in results)
                    {
                        _log.Verbose(pSObject.ToString());
                    }
                    // Get-Module -ListAvailable writes one object for each module copy it finds,
                    // so any count above zero means installed, whatever the version; the objects
                    // are only logged at verbose level.
                    return results.Count > 0;
                }
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }

        }

        protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
        {
            _log.Info(nameof(Install) + "()");
            Task<bool> extractAsync = Task.FromResult(false);
            // The target is the per-user Windows PowerShell module folder, built from the current
            // user name under C:\Users.
            string user = System.Environment.UserName;
            try
            {
                // CreateDirectory does nothing when the folder already exists, so a repeated
                // install extracts into the same folder.
                System.IO.Directory.CreateDirectory($"C:\\Users\\{user}\\Documents\\WindowsPowerShell\\Modules\\PSWindowsUpdate");
                // The extraction task is waited on before Import-Module runs below, so the
                // files are in place before the import starts.
                extractAsync = ExtractAsync(DownloadFileName, $"C:\\Users\\{user}\\Documents\\WindowsPowerShell\\Modules\\PSWindowsUpdate");
                // An exception thrown inside the extraction task comes out of Wait as an
                // AggregateException, which the catch below logs.
                extractAsync.Wait();

                using (PowerShell powerShell = PowerShell.Create())
                {
                    // Import-Module fails when the extracted files do not form a loadable module,
                    // which makes HadErrors true.
                    powerShell.AddScript("Import-Module -Name PSWindowsUpdate");
                    Collection<PSObject> results = powerShell.Invoke();

                    foreach (PSObject pSObject in results)
                    {
                        _log.Verbose(pSObject.ToString());
                    }

                    // Import-Module normally writes nothing to the pipeline, so success is judged
                    // by the absence of errors.
                    return !powerShell.HadErrors;
                }
            }
            catch (System.Exception e)
            {
                _log.Exception(e);
            }
            if (extractAsync == Task.FromResult(true))
            {
                return true;
            }
            return false;
        }

#pragma warning restore IDE1006 // Benennungsstile
    }
}
