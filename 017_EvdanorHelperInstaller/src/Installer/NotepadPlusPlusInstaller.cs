/*
 * Describes Notepad++ as a dependency. The installer is downloaded into the KI predict storage
 * folder and run silently with /S through the elevator with admin rights. The installed version is
 * read from the executable at a fixed Program Files path, and the package version is the version
 * to compare against.
 */
using System;

using Evdanor.Config.Configuration;

using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Installer.Installer
{
    public class NotepadPlusPlusInstaller : DependencyInstaller, IDependencyInstaller
    {
        private const string APPLICATION_NAME = "Notepad++";

#pragma warning disable IDE1006 // Benennungsstile
        protected override string ApplicationName => APPLICATION_NAME;

        /// <summary>
        /// The installer is stored under the EvdanorOsiris storage path, named after the last
        /// segment of the download URL.
        /// </summary>
        protected override string DownloadFileName => System.IO.Path.Combine(
                                                            _storagePath.GetPath(PathType.KiPredict),
                                                            System.IO.Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

        /// <summary>
        /// PackageInfo must be set when this is read; the null-forgiving operator does not guard
        /// against null.
        /// </summary>
        protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo!.Version;

        protected override string InstallerArguments => "/S";

        protected override bool InstallUseElevator => true;
        protected override bool InstallAsAdmin => true;
        private string InstalledExeFile => $"C:\\Program Files\\Notepad++\\notepad++.exe";
        protected override bool RunInstall => true;

        public NotepadPlusPlusInstaller(ILogger logger)
#pragma warning restore IDE1006 // Benennungsstile
            : base(logger)
        {
        }

        /// <summary>
        /// Only the fixed path above is consulted, so an executable installed in any other folder
        /// is not seen here.
        /// </summary>
        protected override Version GetInstalledVersion()
        {
            return GetFileVersion(InstalledExeFile);
        }
    }
}
