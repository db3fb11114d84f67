/*
 * Configures the remote-maintenance client as an MSI dependency. The package is downloaded into
 * the KI predict storage folder and installed as an MSI. The cleanup step then removes a desktop
 * shortcut from the public desktop folder. The uninstall registry key, its Version value and a
 * custom version name are supplied as overrides for the base class. IsInstalled asks the injected
 * helper when there is one.
 */
using System;
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;

using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System.IO;

namespace Evdanor.Helper.Installer.Installer
{
    public class RustDeskClientInstaller : DependencyInstaller, IDependencyInstaller
    {
        private const string APPLICATION_NAME = "RustDeskClient";

        private const string REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\evdanor-Fernwartung";

        private const string REGISTRY_VALUE = "Version";

        private const string DOWNLOAD_FILENAME = @"evdanor-fernwartung.msi";

        private const string DESKTOP_LINK_NAME = @"evdanor-Fernwartung.lnk";

        /// <summary>
        /// Null when the one-argument constructor is used or when null is passed to the other one.
        /// </summary>
        private readonly IEvdanorRustDeskClientHelper _evdanorRustDeskClientHelper;

#pragma warning disable IDE1006 // Benennungsstile
        protected override string ApplicationName => APPLICATION_NAME;

        protected override string DownloadFileName => System.IO.Path.Combine(
                                                            _storagePath.GetPath(PathType.KiPredict),
                                                            System.IO.Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

        protected override string RegistryKey => REGISTRY_KEY;

        protected override string RegistryValue => REGISTRY_VALUE;

        protected override bool IsCustomVersion => true;

        protected override string RegistryValueEvdanorCustomVersion => APPLICATION_NAME;

        /// <summary>
        /// PackageInfo must be set when this is read; the null-forgiving operator does not guard
        /// against null.
        /// </summary>
        protected override Version CompareVersionForIsInstalled => InstallerOptions.PackageInfo!.Version;

        protected override bool RunInstall => true;

        protected override bool InstallMsi => true;

        protected override bool RunCleanUp => true;

        protected override bool CleanUpRemoveDesktopIcon => true;

        /// <summary>
        /// The shortcut is looked for in the folder that the installer options name as the public
        /// desktop, under a fixed link file name.
        /// </summary>
        protected override string CleanUpDesktopLink => Path.Combine(InstallerOptions.Folders!.PublicDesktopFolder, DESKTOP_LINK_NAME);

        /// <summary>
        /// This constructor leaves the helper null, so IsInstalled gives the base result, false.
        /// </summary>
        public RustDeskClientInstaller(ILogger logger) : base(logger)
#pragma warning restore IDE1006 // Benennungsstile
        {
        }

        /// <summary>
        /// A null helper argument behaves exactly like the one-argument constructor, because
        /// IsInstalled handles a null helper.
        /// </summary>
        public RustDeskClientInstaller(ILogger logger, IEvdanorRustDeskClientHelper evdanorRustDeskClientHelper)
            : base(logger)
        {
            _evdanorRustDeskClientHelper = evdanorRustDeskClientHelper;
        }

        /// <summary>
        /// When a helper is injected, this method does not look at the registry; the helper decides
        /// whether the client is installed.
        /// </summary>
        public override bool IsInstalled()
        {
            // The ?. and ?? operators fall back to the base class only for a null helper. A helper
            // that answers false is returned as it is and is not passed on to the base check.
            return _evdanorRustDeskClientHelper?.IsInstalled() ?? base.IsInstalled();
        }
    }
}
