/*
 * Reuses the 32-bit installer unchanged, except that the registry key for the version lookup is
 * the one without WOW6432Node, where 64-bit Windows keeps 64-bit application entries.
 */
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Config.Interfaces;

namespace Evdanor.Helper.Installer.Installer
{
    public class TeamViewerX64Installer : TeamViewerX86Installer
    {
        /// <summary>
        /// This constant hides the base class's private constant of the same name; only the
        /// RegistryKey override below reads it.
        /// </summary>
        private const string TEAMVIEWER_REGISTRY_KEY = @"HKEY_LOCAL_MACHINE\SOFTWARE\TeamViewer";

        protected override string RegistryKey => TEAMVIEWER_REGISTRY_KEY;

        /// <summary>
        /// Supports 32-, 64-bit Version
        /// </summary>
        public TeamViewerX64Installer(ILogger logger,
            IFileDownloader fileDownloader,
            IRegistryHelper registryHelper,
            IFileWrapper fileWrapper,
            IProcessUtil2 processUtil2,
            IEvdanorElevatorHelper evdanorElevatorHelper,
            IZip zip,
            IStoragePath storagePath,
            IInstallationPathHelper installationPathHelper) :
            base(logger, fileDownloader, registryHelper, fileWrapper, processUtil2, evdanorElevatorHelper, zip, storagePath, installationPathHelper)
        {
        }
    }
}
