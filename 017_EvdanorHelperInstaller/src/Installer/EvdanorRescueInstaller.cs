/*
 * Downloads and starts the rescue tool built for the running application's version, but only when
 * the server offers a file for that version. Run and RunAsync build the URL from
 * _applicationVersion and probe it with a HEAD request. On success they write the URL into the
 * package info and hand over to the base run. Otherwise they log and return without installing.
 * The installed version is read from the downloaded file itself.
 */
using System.Net;
using Evdanor.Config.Configuration;
using Evdanor.Config.Interfaces;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Installer.Installer
{
    public class EvdanorRescueInstaller : DependencyInstaller, IDependencyInstaller
    {
        #region constants

        private const string SB_RESCUE_APPLICATION_NAME = "evdanor.Rescue";

        private const string SB_RESCUE_EXE = "evdanor.Rescue.exe";

        #endregion constants

        #region field

        private readonly Version _applicationVersion;

        #endregion

        #region protected properties

        protected override string ApplicationName => SB_RESCUE_APPLICATION_NAME;

        protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, SB_RESCUE_EXE);

        protected override Version? CompareVersionForIsInstalled => new Version(1, 0, 0, 0);

        protected override bool RunInstall => true;

        protected override bool InstallUseElevator => true;

        #endregion protected properties

        #region ctor

        /// <summary>
        /// Uses the base constructor that takes only a logger.
        /// </summary>
        public EvdanorRescueInstaller(ILogger logger, Version applicationVersion) : base(logger)
        {
            _applicationVersion = applicationVersion;
        }

        #endregion

        #region public methods

        public override void Run()
        {
            _log.Info($"Run( {nameof(ApplicationName)}: '{ApplicationName}' )");

            var downloadUrl = GetDownloadUrl(_applicationVersion.ToString());

            if (!CheckDownloadFileExists(downloadUrl))
            {
                _log.Info($"{SB_RESCUE_APPLICATION_NAME} in '{downloadUrl}' not found - skipping ...");
                return;
            }

            _log.Warn($"downloading and starting {SB_RESCUE_APPLICATION_NAME} from '{downloadUrl}' ...");
            // Overwrites any URL already in the package info, so the base run downloads exactly
            // the probed file.
            InstallerOptions.PackageInfo.DownloadUrl = downloadUrl;
            base.Run();
        }

        public override async Task RunAsync()
        {
            _log.Info($"Run( {nameof(RunAsync)}: '{ApplicationName}' )");

            var downloadUrl = GetDownloadUrl(_applicationVersion.ToString());

            if (!CheckDownloadFileExists(downloadUrl))
            {
                _log.Info($"{SB_RESCUE_APPLICATION_NAME} in '{downloadUrl}' not found - skipping ...");
                return;
            }

            _log.Warn($"downloading and starting {SB_RESCUE_APPLICATION_NAME} from '{downloadUrl}' ...");
            InstallerOptions.PackageInfo.DownloadUrl = downloadUrl;
            await base.RunAsync();
        }

        /// <summary>
        /// A HEAD request fetches only headers; any WebException, such as a 404, a name-resolution
        /// failure or a timeout, counts as missing, and the response is closed in finally whenever
        /// one was received.
        /// </summary>
        private bool CheckDownloadFileExists(string url)
        {
            HttpWebResponse response = null;
            // An invalid URL makes Create throw before the try, so that exception reaches the
            // caller.
            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "HEAD";

            try
            {
                response = (HttpWebResponse)request.GetResponse();
                return true;
            }
            catch (WebException)
            {
                return false;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        private string GetDownloadUrl(string currentVersion)
        {
            // The version string sits between a fixed prefix and the fixed file name.
            return "https://support.example/downloads/sb.R/" + currentVersion + "/Evdanor.Rescue.exe";
        }
        #endregion public methods

        #region protected methods

        protected override Version? GetInstalledVersion()
        {
            // Reads the version from the file in the download folder, not from an install
            // location.
            return GetFileVersion(DownloadFileName);
        }

        protected override bool CheckHash(string fileName, string compareHashSha256, out string hashOfFile)
        {
            hashOfFile = string.Empty;
            return true;
        }

        protected override bool CompareFileVersion(string fileName, Version requiredFileVersion)
        {
            return true;
        }

        #endregion protected methods
    }
}
