/*
 * Installs AnyDesk as a single executable kept in the download folder, plus a Start Menu shortcut,
 * on top of the shared DependencyInstaller workflow. Whether it is present and current is judged
 * from two files: the executable at DownloadFileName, whose file version is compared with the
 * package version, and the .lnk in the Start Menu. Install only copies the default shortcut into
 * place, so the executable must already be at DownloadFileName when it runs. Uninstall and
 * UninstallAsync call the base first and then delete the files they find.
 */
namespace Evdanor.Helper.Installer.Installer;

using Evdanor.Config;
using Evdanor.Config.Interfaces;
using Evdanor.Helper;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.IO;
using System.Threading.Tasks;

public class AnyDeskInstaller : DependencyInstaller, IDependencyInstaller
{
    protected override string ApplicationName => ANYDESK_NAME;
    private const string ANYDESK_EXE = "AnyDesk.exe";
    private const string ANYDESK_NAME = "AnyDesk";
    private readonly string _programName = "AnyDesk";

    protected override bool RunInstall => true;
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, ANYDESK_EXE);
    /// <summary>
    /// Built from the per-user Start Menu folder returned by Environment.GetFolderPath, ending in
    /// AnyDesk.lnk. The install, check and removal steps all use this path.
    /// </summary>
    private string LinkFile    => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.StartMenu), _programName + ".lnk");

    private readonly IEvdanorDefaultLinks _evdanorDefaultLinks;

    public AnyDeskInstaller(ILogger                   logger,
                            IFileDownloader           fileDownloader,
                            IRegistryHelper           registryHelper,
                            IFileWrapper              fileWrapper,
                            IProcessUtil2             processUtil2,
                            IEvdanorElevatorHelper evdanorElevatorHelper,
                            IZip                      zip,
                            IStoragePath              storagePath,
                            IInstallationPathHelper   installationPathHelper,
                            IEvdanorDefaultLinks   evdanorDefaultLinks) : base(
                                                                                     logger,
                                                                                     fileDownloader,
                                                                                     registryHelper,
                                                                                     fileWrapper,
                                                                                     processUtil2,
                                                                                     evdanorElevatorHelper,
                                                                                     zip,
                                                                                     storagePath,
                                                                                     installationPathHelper)
    {
        _evdanorDefaultLinks = evdanorDefaultLinks ?? throw new ArgumentNullException(nameof(evdanorDefaultLinks));
    }

    /// <summary>
    /// Compares against the executable already at DownloadFileName, not a separate install
    /// location. For example, a download of 8.0 against a file of 7.1 gives true, and equal
    /// versions give false.
    /// </summary>
    public override bool IsDownloadVersionNewer(Version downloadVersion)
    {
        _log.Info("IsDownloadVersionNewer");
        var isDownloadNewer = false;
        var installedFileVersion = GetFileVersion(DownloadFileName);

        if (downloadVersion > installedFileVersion)
        {
            isDownloadNewer = true; //Da der Download neuer ist, wird die Installation angestossen
        }

        _log.Debug($"downloadVersion: {downloadVersion} > installedVersion: {installedFileVersion} ?: isDownloadNewer: {isDownloadNewer}");
        return isDownloadNewer;
    }

    /// <summary>
    /// When a shortcut already exists, no copy is made, so repeated installs leave an existing link
    /// untouched.
    /// </summary>
    private void CreateLink()
    {
        _log.Info("CreateLink()");
        if (!_fileWrapper.Exists(LinkFile))
        {
            var link = _evdanorDefaultLinks.GetLink(EvdanorLinkName.AnyDesk, EvdanorLinkTarget.StartMenu);
            _evdanorDefaultLinks.CopyLink(link, LinkFile);
        }
    }

    /// <summary>
    /// Both the executable and the shortcut must exist; either one alone counts as not installed.
    /// </summary>
    public override bool IsInstalled()
    {
        return _fileWrapper.Exists(DownloadFileName) && _fileWrapper.Exists(LinkFile);
    }

    /// <summary>
    /// The version check runs first and the link check can only turn the result to false. For
    /// example, file 7.1 against required 7.0 with no shortcut gives false.
    /// </summary>
    protected override bool IsInstalledAndUpToDate()
    {
        var isInstalledAndUpToDate = false;
        var packageVersionRequired = InstallerOptions.PackageInfo.Version;
        var fileVersion = GetFileVersion(DownloadFileName);

        if (fileVersion >= packageVersionRequired)
        {
            isInstalledAndUpToDate = true;
        }

        if (!_fileWrapper.Exists(LinkFile))
        {
            isInstalledAndUpToDate = false;
        }

        return isInstalledAndUpToDate;
    }

    /// <summary>
    /// Returns true when at least one of the two files was deleted and false when neither existed.
    /// The value returned by base.Uninstall does not affect the result.
    /// </summary>
    public override bool Uninstall()
    {
        base.Uninstall();
        var result = false;

        if (_fileWrapper.Exists(LinkFile))
        {
            _fileWrapper.Delete(LinkFile);
            result = true;
        }

        if (_fileWrapper.Exists(DownloadFileName))
        {
            _fileWrapper.Delete(DownloadFileName);
            result = true;
        }

        return result;
    }
    /// <summary>
    /// Unlike Uninstall, this deletes only the shortcut, and its result reflects only that
    /// deletion.
    /// </summary>
    public override async Task<bool> UninstallAsync()
    {
        ProgressMessage = "Deinstallieren";
        await base.UninstallAsync();
        var result = false;

        if (_fileWrapper.Exists(LinkFile))
        {
            _fileWrapper.Delete(LinkFile);
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Reports a match for any file name and version.
    /// </summary>
    protected override bool CompareFileVersion(string fileName, Version requiredFileVersion)
    {
        return true;
    }

    /// <summary>
    /// All three arguments go unused, and the only work is placing the shortcut. Any exception from
    /// that step is logged and turned into false.
    /// </summary>
    protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        _log.Info("Install()");
        try
        {
            CreateLink();
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }
}
