/*
 * Downloads the secure boot checker into its storage path without running an installer or
 * clean-up. After the base RunAsync, it records the package version as a custom version in the
 * registry, but only when the file exists and a version is known.
 */
using Evdanor.Config.Configuration;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Installer.Installer
{
    public class SecureBootCheckerInstaller : DependencyInstaller, IDependencyInstaller
    {
        public const string APPLICATION_NAME = "SecureBootChecker";

        protected override string ApplicationName => APPLICATION_NAME;

        /// <summary>
        /// The file name is the last segment of the download URL, e.g. a URL ending in
        /// "/checker.exe" gives the storage folder plus "checker.exe".
        /// </summary>
        protected override string DownloadFileName => Path.Combine(_storagePath.GetPath(PathType.SecureBootCheckerEXE), Path.GetFileName(InstallerOptions.PackageInfo.DownloadUrl));

        protected override bool IsCustomVersion => true;

        protected override string RegistryValueEvdanorCustomVersion => APPLICATION_NAME;

        protected override Version? CompareVersionForIsInstalled => InstallerOptions.PackageInfo.Version;

        protected override bool RunInstall => false;

        protected override bool RunCleanUp => false;

        /// <summary>
        /// Gives callers the same path the download is saved to.
        /// </summary>
        public string ExecutablePath => DownloadFileName;

        public SecureBootCheckerInstaller(ILogger logger) : base(logger)
        {
        }

        public override async Task RunAsync()
        {
            await base.RunAsync();

            // Checks the file on disk rather than a result from the base run, so an earlier
            // download also leads to the registry write.
            if (File.Exists(DownloadFileName))
            {
                if ((InstallerOptions?.PackageInfo?.Version ?? null) != null)
                {
                    TrySaveInstalledCustomVersionToRegistry(RegistryKeyEvdanorCustomVersion, RegistryValueEvdanorCustomVersion, InstallerOptions.PackageInfo.Version.ToString());
                }
            }
        }
    }
}
