/*
 * Installs a PIN tool, marked obsolete, by copying its downloaded executable into the autostart
 * folder and registering a startup entry through the autostart helper. Detection is broad: it
 * counts as installed if the executable is in the autostart or user startup folder, if any file
 * path there contains the program name, or if a running process has that name prefix. Uninstalling
 * first kills the process by executable name and then by each matching process name. Only when the
 * last kill returns 0 or the not-installed code does it remove the startup entry and delete
 * matching files from both folders. The folder scans recurse and throw when a folder does not
 * exist.
 */
namespace Evdanor.Helper.Installer.Installer;

using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Evdanor.Config.Interfaces;
using Evdanor.Helper;
using Evdanor.Helper.Installer.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

[Obsolete]
public class DatevPinToolInstaller : DependencyInstaller, IDependencyInstaller
{
    private const string PIN_TOOL_NAME = "PIN Tool";
    private const string PIN_TOOL_EXE = "DatevSecurePasswd.exe";
    private string _programName = "DatevSecurePasswd";
    private string _linkArguments = "";
    private string _linkDescription = "";
    private string _linkHotKey = "";

    private readonly IAutostartHelper _autostartHelper;
    protected override string ApplicationName => PIN_TOOL_NAME;
    protected override bool RunInstall => true;
    protected override string DownloadFileName => Path.Combine(InstallerOptions.Folders.DownloadFolder, PIN_TOOL_EXE);
    /// <summary>
    /// LinkFile and LinkTarget both sit in the autostart folder. LinkTarget is the copied
    /// executable itself, and LinkFile is the .lnk path handed to the autostart helper.
    /// </summary>
    private string LinkFile        => Path.Combine(InstallerOptions.Folders.AutostartFolder, _programName + ".lnk");
    private string LinkTarget      => Path.Combine(InstallerOptions.Folders.AutostartFolder, PIN_TOOL_EXE);

    private string PinToolExeAutostart => Path.Combine(InstallerOptions.Folders.AutostartFolder, PIN_TOOL_EXE);
    private string PinToolExeUserStartup => Path.Combine(InstallerOptions.Folders.UserStartupFolder, PIN_TOOL_EXE);

    public DatevPinToolInstaller(ILogger                   logger,
                             IFileDownloader           fileDownloader,
                             IRegistryHelper           registryHelper,
                             IFileWrapper              fileWrapper,
                             IProcessUtil2             processUtil2,
                             IEvdanorElevatorHelper evdanorElevatorHelper,
                             IZip                      zip,
                             IStoragePath              storagePath,
                             IInstallationPathHelper   installationPathHelper,
                             IAutostartHelper          autostartHelper) : base(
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
        _autostartHelper = autostartHelper ?? throw new Exception($"{nameof(IAutostartHelper)} not initialized!");
    }

    public override bool IsInstalled()
    {
        var exeAutostartExists = _fileWrapper.Exists(PinToolExeAutostart);
        var exeUserStartupExists = _fileWrapper.Exists(PinToolExeUserStartup);
        var exeAppearsManuallyInstalledInFolderAutostart = ManualInstallationsFilesExists(InstallerOptions.Folders.AutostartFolder, _programName);
        var exeAppearsManuallyInstalledInFolderUserStartup = ManualInstallationsFilesExists(InstallerOptions.Folders.UserStartupFolder, _programName);
        // Uses a prefix match, so any process whose name starts with the program name also counts.
        var isProcessRunning = Process.GetProcesses().Any(p => p.ProcessName.StartsWith(_programName));

        // The non-short-circuiting | operator runs every check, including both recursive scans,
        // even after one has already returned true.
        return 
            exeAutostartExists | 
            exeUserStartupExists | 
            exeAppearsManuallyInstalledInFolderAutostart | 
            exeAppearsManuallyInstalledInFolderUserStartup | 
            isProcessRunning;
    }

    /// <summary>
    /// Checks the copy in the autostart folder against the new version, not the downloaded file.
    /// </summary>
    public override bool IsDownloadVersionNewer(Version downloadVersion)
    {
        return CompareFileVersion(LinkTarget, downloadVersion);
    }

    /// <summary>
    /// An existing file at LinkTarget is kept, so the copy happens only when none is there yet.
    /// </summary>
    private void CopyDatevToolExe(string installerLocalPath)
    {
        _log.Info("CopyDatevToolExe()");
        if (!_fileWrapper.Exists(LinkTarget))
        {
            _fileWrapper.Copy(installerLocalPath, LinkTarget);
        }
    }

    private void CreateLink()
    {
        _log.Info("CreateLink()");
        var isLinkAlreadyCreated = _fileWrapper.Exists(LinkFile);
    }

    /// <summary>
    /// Registers LinkFile for the per-user Startup folder unless the helper already finds an entry
    /// under the program name, which avoids a duplicate entry.
    /// </summary>
    private void AddToAutostart()
    {
        _log.Info("AddToAutostart()");
        if (!_autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _))
        {
            _autostartHelper.AddProgramToAutostart(LinkFile, Environment.SpecialFolder.Startup);
        }
    }

    /// <summary>
    /// Returns false when no entry was found; otherwise returns the helper's removal result.
    /// </summary>
    private bool RemoveFromAutostart()
    {
        _log.Info("RemoveFromAutostart()");
        var removed = false;

        if (_autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _))
        {
            removed = _autostartHelper.RemoveProgramFromAutostart(_programName + ".lnk");
        }

        return removed;
    }

    /// <summary>
    /// Only the startup registration is checked; file versions play no part.
    /// </summary>
    protected override bool IsInstalledAndUpToDate()
    {
        return _autostartHelper.CheckProgramExistsInAutostart(_programName, Environment.SpecialFolder.Startup, out _);
    }

    /// <summary>
    /// Runs the steps in order: copy, link, autostart. An exception in any step skips the remaining
    /// ones, is logged and yields false.
    /// </summary>
    protected override bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        _log.Info("Install()");
        try
        {
            CopyDatevToolExe(installerLocalPath);
            CreateLink();
            AddToAutostart();
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    public async override Task<bool> UninstallAsync()
    {
        // An exit code accepted alongside 0 when deciding whether to go on with the removal.
        const int NOT_INSTALLED = 128;
        _log.Debug("Uninstall Pin-Tool");
        var killReturnValue = await _processUtil2.RunProcessAsync("taskkill", "/F /IM DatevSecurePasswd.exe /T", true, false);
        _log.Debug($"Kill process: {PIN_TOOL_EXE}, Result: {killReturnValue}");

        // This second pass covers processes with other names that start with the program name.
        // After the loop, killReturnValue holds the code of the last kill that ran.
        var processes = Process.GetProcesses().Where(p => p.ProcessName.StartsWith(_programName)).ToList();
        if (processes.Any())
        {
            foreach (var process in processes)
            {
                killReturnValue = await _processUtil2.RunProcessAsync("taskkill", "/F /IM \"" + process.ProcessName + ".exe\" /T", true, false);
                _log.Debug($"Kill process: {process.ProcessName}.exe, Result: {killReturnValue}");
            }
        }

        // For example, if the first kill returns 128 and no matching process remains, result is
        // true and removal proceeds. Any other non-zero final code skips all removal and returns
        // false.
        var result = killReturnValue == 0 || killReturnValue == NOT_INSTALLED;

        if (result)
        {
            _log.Debug("Removing from Autostart");
            var removed = RemoveFromAutostart();
            _log.Debug($"Removing from Autostart: {result}");
            // The single | operator runs all five removal steps, and the result is true if any one
            // of them removed something.
            result = 
                removed                 | 
                DeleteFromAutostart()   | 
                DeleteManualInstallationsFromFolder(InstallerOptions.Folders.AutostartFolder, _programName) |
                DeleteFromUserStartup()   | 
                DeleteManualInstallationsFromFolder(InstallerOptions.Folders.UserStartupFolder, _programName);
        }

        return result;
    }

    /// <summary>
    /// Returns what TryDeleteFile reports for the autostart copy, and logs only a successful
    /// deletion.
    /// </summary>
    private bool DeleteFromAutostart()
    {
        _log.Info($"DeleteFromAutostart( '{PinToolExeAutostart}' )");
        var removed = TryDeleteFile(PinToolExeAutostart);
        if (removed)
        {
            _log.Debug($"DeleteFromAutostart OK");
        }
        return removed;
    }

    /// <summary>
    /// Does the same for the copy in the user startup folder.
    /// </summary>
    private bool DeleteFromUserStartup()
    {
        _log.Info($"DeleteFromUserStartup( '{PinToolExeUserStartup}' )");
        var removed = TryDeleteFile(PinToolExeUserStartup);
        if (removed)
        {
            _log.Debug($"DeleteFromUserStartup OK");
        }
        return removed;
    }


    /// <summary>
    /// Matches any file whose full path contains the name, including files in subfolders, so files
    /// inside a folder named after the program are deleted too. The return value is the outcome of
    /// the last file attempted, or false when nothing matches.
    /// </summary>
    private bool DeleteManualInstallationsFromFolder(string folder, string filename)
    {
        var result = false;
        var programFiles = Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories).Where(f => f.Contains(filename)).ToList();

        if (programFiles.Any())
        {
            foreach (var programFile in programFiles)
            {
                _log.Info($"DeleteManualInstallationsFromFolder( '{programFile}' )");
                result = TryDeleteFile(programFile);
                if (result)
                {
                    _log.Debug($"DeleteManualInstallationsFromFolder OK");
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same recursive path match as the delete method, but only for detection.
    /// </summary>
    private bool ManualInstallationsFilesExists(string folder, string filename)
    {
        return Directory.EnumerateFiles(folder, "*.*", SearchOption.AllDirectories).Where(f => f.Contains(filename)).ToList().Any();
    }
}
