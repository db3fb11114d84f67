/*
 * Base class for installers that bring one external dependency onto a Windows machine: find out
 * whether it is already installed at a high enough version, get a local installer file (reusing an
 * existing one if its SHA-256 matches), run it, and optionally clean up afterwards. Run and
 * RunAsync drive the sequence, and subclasses steer it by overriding the protected virtual
 * properties (file name, registry location, install mode, cleanup flags). Collaborators for files,
 * registry, processes, elevation, zip and hashing are injected or defaulted in InitDependencies.
 * Progress is reported through ProgressMessage and forwarded download and extract events, and
 * outcomes are recorded on InstallerResult.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models;
using Evdanor.Models.Annotations;
using Evdanor.Models.EventArgs;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IZip = Evdanor.Models.Interfaces.IZip;

namespace Evdanor.Helper.Installer.Installer;

public abstract class DependencyInstaller : INotifyPropertyChanged, Evdanor.Helper.Installer.Interfaces.IDependencyInstaller
{
    /// <summary>
    /// Default registry key under HKLM used when IsCustomVersion is true, for packages whose own
    /// installers record no version, so the installed package version is written here after a
    /// successful install and read back later.
    /// </summary>
    private const string REGISTRY_KEY_EVDANOR_CUSTOM_VERSIONS =
        @"HKEY_LOCAL_MACHINE\SOFTWARE\Example Vendor\evdanor.\InstalledVersions";

    /// <summary>
    /// Default value name under that key; subclasses override RegistryValueEvdanorCustomVersion so
    /// each package stores its version under its own value.
    /// </summary>
    private const string REGISTRY_VALUE_EVDANOR_CUSTOM_VERSION = "REPLACE_WITH_PACKAGE_NAME";
    protected readonly ILogger _log;
    private IFileDownloader _fileDownloader;

    protected IRegistryHelper _registryHelper;
    protected IDirectoryWrapper _directoryWrapper;
    protected IFileWrapper _fileWrapper;
    protected IProcessUtil2 _processUtil2;
    protected IEvdanorElevatorHelper _evdanorElevatorHelper;
    protected IZip _zip;
    protected Evdanor.Config.Interfaces.IStoragePath _storagePath;
    protected IInstallationPathHelper _installationPathHelper;
    protected IHashHelper _hashHelper;
    /// <summary>
    /// Reset to false before a synchronous download starts and set to true by
    /// FileDownloader_DownloadFileCompleted; protected so subclasses can read it.
    /// </summary>
    protected bool _downloadComplete;
    private string _progressMessage;

    protected string LogTag => "DependencyInstaller['" + ApplicationName + "']";
    protected virtual string RegistryKeyEvdanorCustomVersion { get; } = REGISTRY_KEY_EVDANOR_CUSTOM_VERSIONS;

    protected virtual string RegistryValueEvdanorCustomVersion { get; } =
        REGISTRY_VALUE_EVDANOR_CUSTOM_VERSION;

    protected virtual Version CompareVersionForIsInstalled { get; } = new Version(0, 0, 0, 0);
    /// <summary>
    /// Folder for verbose msiexec logs; InstallWithMsi creates it before starting msiexec.
    /// </summary>
    protected virtual string MsiLogPath { get; } = @"C:\Evdanor\MsiLogs";
    /// <summary>
    /// These settings return null or false unless a subclass overrides them. For example,
    /// RunInstall left false skips StartInstall entirely, and RunCleanUp left false skips CleanUp.
    /// </summary>
    protected virtual string ApplicationName { get; }
    protected virtual string RegistryKey { get; }
    protected virtual string RegistryValue { get; }
    protected virtual bool IsCustomVersion { get; }
    protected virtual bool RunInstall { get; }
    protected virtual bool InstallMsi { get; }

    /// <summary>
    /// Evaluated anew on every read, so the timestamp is the moment of reading; two reads a second
    /// apart give two different file names.
    /// </summary>
    protected virtual string MsiLogFile =>
        $"Msi-Install-Log_{ApplicationName}-{DateTime.Now:yyyy-MM-dd__HH-mm-ss}.txt";

    /// <summary>
    /// Standard msiexec switches: /quiet for no UI, /norestart to suppress reboots, and /L*V for
    /// verbose logging of everything into MsiLogPath\MsiLogFile. The path is quoted because it may
    /// contain spaces.
    /// </summary>
    protected virtual string InstallerMsiArguments => $"/quiet /norestart /L*V \"{Path.Combine(MsiLogPath, MsiLogFile)}\"";
    protected virtual bool InstallUseElevator { get; }
    protected virtual bool InstallAsAdmin { get; }
    protected virtual string InstallerExe { get; }
    protected virtual string InstallerArguments { get; }
    protected virtual bool RunCleanUp { get; }
    protected virtual bool CleanUpDeleteInstaller { get; }
    protected virtual bool CleanUpRemoveDesktopIcon { get; }
    protected virtual string CleanUpDesktopLink { get; }
    /// <summary>
    /// Used as the local path of the installer throughout: IsDownloaded checks it, Download writes
    /// to it, CheckHash and GetFileVersion read it, StartInstall runs it, and DeleteDownloadedFile
    /// removes it.
    /// </summary>
    protected virtual string DownloadFileName { get; }

    public string ProgressMessage
    {
        get => _progressMessage;
        // Setting the message raises PropertyChanged for "ProgressMessage" (via CallerMemberName)
        // and then ActionChangedMessage, in that order.
        set
        {
            _progressMessage = value;
            OnPropertyChanged();
            OnActionMessageChanged(ProgressMessage);
        }
    }

    public CancellationToken CancellationToken
    {
        get => _cancellationToken;
        // The token is pushed into the zip and downloader instances at once, so it must be set
        // before a download or extraction starts to take effect there. It relies on
        // InitDependencies having filled _zip and _fileDownloader, which every constructor
        // guarantees.
        set
        {
            _cancellationToken = value;
            _zip.CancellationToken = _cancellationToken;
            _fileDownloader.CancellationToken = _cancellationToken;
        }
    }

    public event EventHandler<DownloadProgressChangedEventArgs> DownloadProgressChanged;
    public event EventHandler DownloadFileCompleted;
    public event EventHandler<string> ActionChangedMessage;
    public event EventHandler<ExtractProgressEventArgs> ExtractProgress;

    /// <summary>
    /// Run and RunAsync dereference InstallerOptions.PackageInfo directly, so PackageInfo must be
    /// filled (via SetOptions or this property) before either is called.
    /// </summary>
    public InstallerOptions InstallerOptions { get; set; } = new InstallerOptions();
    public InstallerResult InstallerResult { get; set; } = new InstallerResult();
    private CancellationToken _cancellationToken;

    /// <summary>
    /// No logger is assigned here; every collaborator comes from InitDependencies.
    /// </summary>
    protected DependencyInstaller()
    {
        InitDependencies();
    }

    /// <summary>
    /// Any constructor argument that is null throws at once; the remaining collaborators are
    /// created with defaults by InitDependencies.
    /// </summary>
    protected DependencyInstaller(ILogger logger)
    {
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        InitDependencies();
    }

    protected DependencyInstaller(
        ILogger logger,
        IFileDownloader fileDownloader,
        IRegistryHelper registryHelper,
        IFileWrapper fileWrapper,
        IProcessUtil2 processUtil2,
        IEvdanorElevatorHelper evdanorElevatorHelper,
        IZip zip,
        Evdanor.Config.Interfaces.IStoragePath storagePath,
        IInstallationPathHelper installationPathHelper)
    {
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        _fileDownloader = fileDownloader ?? throw new Exception($"{nameof(IFileDownloader)} not initialized!");
        _registryHelper = registryHelper ?? throw new Exception($"{nameof(IRegistryHelper)} not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception($"{nameof(IFileWrapper)} not initialized!");
        _processUtil2 = processUtil2 ?? throw new Exception($"{nameof(IProcessUtil2)} not initialized!");
        _evdanorElevatorHelper =
            evdanorElevatorHelper ?? throw new Exception($"{nameof(IEvdanorElevatorHelper)} not initialized!");
        _zip = zip ?? throw new Exception($"{nameof(IZip)} not initialized!");
        _storagePath = storagePath ?? throw new Exception($"{nameof(Evdanor.Config.Interfaces.IStoragePath)} not initialized!");
        _installationPathHelper =
            installationPathHelper ?? throw new Exception($"{nameof(IInstallationPathHelper)} not initialized!");
        InitDependencies();
    }

    protected DependencyInstaller(
        ILogger logger,
        IDirectoryWrapper directoryWrapper,
        IFileDownloader fileDownloader,
        IRegistryHelper registryHelper,
        IFileWrapper fileWrapper,
        IProcessUtil2 processUtil2,
        IEvdanorElevatorHelper evdanorElevatorHelper,
        IZip zip,
        Evdanor.Config.Interfaces.IStoragePath storagePath,
        IInstallationPathHelper installationPathHelper)
    {
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        _directoryWrapper = directoryWrapper ?? throw new System.Exception($"{nameof(IDirectoryWrapper)} not initialized!");
        _fileDownloader = fileDownloader ?? throw new Exception($"{nameof(IFileDownloader)} not initialized!");
        _registryHelper = registryHelper ?? throw new Exception($"{nameof(IRegistryHelper)} not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception($"{nameof(IFileWrapper)} not initialized!");
        _processUtil2 = processUtil2 ?? throw new Exception($"{nameof(IProcessUtil2)} not initialized!");
        _evdanorElevatorHelper =
            evdanorElevatorHelper ?? throw new Exception($"{nameof(IEvdanorElevatorHelper)} not initialized!");
        _zip = zip ?? throw new Exception($"{nameof(IZip)} not initialized!");
        _storagePath = storagePath ?? throw new Exception($"{nameof(Evdanor.Config.Interfaces.IStoragePath)} not initialized!");
        _installationPathHelper =
            installationPathHelper ?? throw new Exception($"{nameof(IInstallationPathHelper)} not initialized!");
        InitDependencies();
    }

    protected DependencyInstaller(
        ILogger logger,
        IDirectoryWrapper directoryWrapper,
        IFileDownloader fileDownloader,
        IRegistryHelper registryHelper,
        IFileWrapper fileWrapper,
        IProcessUtil2 processUtil2,
        IEvdanorElevatorHelper evdanorElevatorHelper,
        IZip zip,
        Evdanor.Config.Interfaces.IStoragePath storagePath,
        IInstallationPathHelper installationPathHelper,
        IHashHelper hashHelper)
    {
        _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
        _directoryWrapper = directoryWrapper ?? throw new Exception($"{nameof(IDirectoryWrapper)} not initialized!");
        _fileDownloader = fileDownloader ?? throw new Exception($"{nameof(IFileDownloader)} not initialized!");
        _registryHelper = registryHelper ?? throw new Exception($"{nameof(IRegistryHelper)} not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception($"{nameof(IFileWrapper)} not initialized!");
        _processUtil2 = processUtil2 ?? throw new Exception($"{nameof(IProcessUtil2)} not initialized!");
        _evdanorElevatorHelper =
            evdanorElevatorHelper ?? throw new Exception($"{nameof(IEvdanorElevatorHelper)} not initialized!");
        _zip = zip ?? throw new Exception($"{nameof(IZip)} not initialized!");
        _storagePath = storagePath ?? throw new Exception($"{nameof(Evdanor.Config.Interfaces.IStoragePath)} not initialized!");
        _installationPathHelper =
            installationPathHelper ?? throw new Exception($"{nameof(IInstallationPathHelper)} not initialized!");
        _hashHelper = hashHelper ?? throw new Exception($"{nameof(IHashHelper)} not initialized!");
        InitDependencies();
    }

    /// <summary>
    /// Creates a default only for collaborators still null after the constructor, so injected
    /// instances are kept. The order matters: _fileWrapper must exist before Zip and
    /// InstallationPathHelper are built, and _registryHelper before InstallationPathHelper, since
    /// those defaults receive them.
    /// </summary>
    private void InitDependencies()
    {
        _directoryWrapper ??= new DirectoryWrapper();
        _fileWrapper ??= new FileWrapper();
        _fileDownloader ??= new FileDownloader(_log);
        _registryHelper ??= new RegistryHelper(_log);
        _processUtil2 ??= new ProcessUtil2(_log);
        _evdanorElevatorHelper ??= new EvdanorElevatorHelper(_log);
        _zip ??= new Zip(_log, _fileWrapper);
        _storagePath ??= Evdanor.Config.Configuration.StoragePath.GetInstance();
        _installationPathHelper ??= new InstallationPathHelper(_log, _registryHelper, _fileWrapper);
        _hashHelper ??= new HashHelper(_log);
    }

    /// <summary>
    /// Replaces the whole options object, including PackageInfo and Folders, which later steps
    /// read.
    /// </summary>
    public virtual void SetOptions(InstallerOptions installerOptions)
    {
        InstallerOptions = installerOptions;
    }

    /// <summary>
    /// Synchronous driver. The order is: check for a local file, check the installed version and
    /// quit if it is up to date, verify an existing file by hash, download again if the file is
    /// missing or fails the check, install only if the final check passes and RunInstall is set,
    /// and clean up only after a successful install.
    /// </summary>
    public virtual void Run()
    {
        _log.Info($"{nameof(Run)}( {nameof(ApplicationName)}: '{ApplicationName}' )");
        ProgressMessage = $"Prüfe Abhängigkeit {ApplicationName} ...";
        _log.Info($"{LogTag} checking dependency ...");
        _log.Debug($"{LogTag} DownloadFileName: '{DownloadFileName}'");
        // Checked before the up-to-date test, so an existing file is noticed even when Run then
        // quits early.
        var isDownloaded = IsDownloaded(DownloadFileName);
        _log.Debug($"{LogTag} isDownloaded: {isDownloaded}");
        var downloadUrl = InstallerOptions.PackageInfo.DownloadUrl;
        _log.Debug($"{LogTag} downloadUrl: {downloadUrl}");
        var isInstalledAndUpToDate = IsInstalledAndUpToDate();
        _log.Debug($"{LogTag} isInstalledAndUpToDate: {isInstalledAndUpToDate}");
        if (isInstalledAndUpToDate)
        {
            _log.Info($"{LogTag} installed and up to date -> quit");
            return;
        }

        // Starts as true so that when no file exists, the download branch below decides validity
        // by its own hash check.
        var isDownloadedFileValid = true;
        if (isDownloaded)
        {
            ProgressMessage = "Prüfe Download ...";
            _log.Info($"{LogTag} check download ...");
            isDownloadedFileValid = CheckDownloadedFile();
        }

        // A failed download is logged inside Download and not thrown, so the hash check right
        // after it is what stops installation of a bad or missing file.
        if (!isDownloaded || !isDownloadedFileValid)
        {
            ProgressMessage = $"Lade {ApplicationName} herunter ...";
            _log.Info($"{LogTag} start download ...");
            Download(downloadUrl, DownloadFileName);
            ProgressMessage = "Prüfe Download ...";
            _log.Info($"{LogTag} check download ...");
            isDownloadedFileValid = CheckDownloadedFile();
        }

        var installationOk = false;
        if (isDownloadedFileValid && RunInstall)
        {
            ProgressMessage = $"Installiere {ApplicationName} ...";
            _log.Info($"{LogTag} installing ...");
            installationOk = StartInstall();
            _log.Debug($"{LogTag} installationOk: {installationOk}");
        }
        else
        {
            _log.Debug($"{LogTag} installation skipped");
        }

        // Cleanup, which may delete the installer, runs only after a successful install, so a
        // failed install keeps its file for the next attempt.
        if (installationOk && RunCleanUp)
        {
            ProgressMessage = "Bereinigung ...";
            _log.Info($"{LogTag} clean up ...");
            CleanUp();
        }
    }

    /// <summary>
    /// Same sequence as Run, but the hash checks run on the thread pool and the download is
    /// awaited. StartInstall and CleanUp still run synchronously on the calling context.
    /// </summary>
    public virtual async Task RunAsync()
    {
        _log.Info($"{nameof(RunAsync)}( {nameof(ApplicationName)}: '{ApplicationName}' )");
        ProgressMessage = $"Prüfe Abhängigkeit {ApplicationName} ...";
        _log.Info($"{LogTag} checking dependency ...");
        _log.Debug($"{LogTag} DownloadFileName: '{DownloadFileName}'");
        var isDownloaded = IsDownloaded(DownloadFileName);
        _log.Debug($"{LogTag} isDownloaded: {isDownloaded}");
        var packageInfo = InstallerOptions.PackageInfo;
        var downloadUrl = packageInfo.DownloadUrl;
        _log.Debug($"{LogTag} downloadUrl: {downloadUrl}");
        var isInstalledAndUpToDate = IsInstalledAndUpToDate();
        _log.Debug($"{LogTag} isInstalledAndUpToDate: {isInstalledAndUpToDate}");
        if (isInstalledAndUpToDate)
        {
            _log.Info($"{LogTag} installed and up to date -> quit");
            return;
        }

        var isDownloadedFileValid = true;
        if (isDownloaded)
        {
            ProgressMessage = "Prüfe Download ...";
            _log.Info($"{LogTag} check download ...");
            isDownloadedFileValid = await CheckDownloadedFileAsync();
        }

        if (!isDownloaded || !isDownloadedFileValid)
        {
            ProgressMessage = $"Lade {ApplicationName} herunter ...";
            _log.Info($"{LogTag} start download ...");
            await DownloadAsync(downloadUrl, DownloadFileName);
            ProgressMessage = "Prüfe Download ...";
            _log.Info($"{LogTag} check download ...");
            isDownloadedFileValid = await CheckDownloadedFileAsync();
        }

        var installationOk = false;
        if (isDownloadedFileValid && RunInstall)
        {
            ProgressMessage = $"Installiere {ApplicationName} ...";
            _log.Info($"{LogTag} installing ...");
            installationOk = StartInstall();
            _log.Debug($"{LogTag} installationOk: {installationOk}");
        }
        else
        {
            _log.Debug($"{LogTag} installation skipped");
        }

        if (installationOk && RunCleanUp)
        {
            ProgressMessage = "Bereinigung ...";
            _log.Info($"{LogTag} clean up ...");
            CleanUp();
        }
    }

    /// <summary>
    /// Any exception from the file check is logged and treated as "not downloaded", which makes Run
    /// fetch the file again.
    /// </summary>
    protected bool IsDownloaded(string installerLocalPath)
    {
        try
        {
            return _fileWrapper.Exists(installerLocalPath);
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }

    protected virtual bool IsDownloadVersionNewer(Version installedVersion, Version downloadVersion)
    {
        _log.Info($"{nameof(IsDownloadVersionNewer)}()");
        var isDownloadNewer = downloadVersion > installedVersion;
        _log.Debug($"{LogTag} downloadVersion: {downloadVersion} > installedVersion: {installedVersion} ?: isDownloadNewer: {isDownloadNewer}");
        return isDownloadNewer;
    }

    public virtual bool IsDownloadVersionNewer(Version downloadVersion)
    {
        _log.Info(LogTag + $" {nameof(IsDownloadVersionNewer)}()");
        var isDownloadNewer = false;
        var installedVersion = GetInstalledVersion();
        if (downloadVersion > installedVersion)
        {
            isDownloadNewer = true;
        }

        _log.Debug(
            $"{LogTag} downloadVersion: {downloadVersion} > installedVersion: {installedVersion} ?: isDownloadNewer: {isDownloadNewer}");
        return isDownloadNewer;
    }

    protected virtual bool CompareFileVersion(string fileName, Version requiredFileVersion)
    {
        return GetFileVersion(fileName) == requiredFileVersion;
    }

    protected virtual Version GetFileVersion(string fileName)
    {
        _log.Verbose($"{LogTag} {nameof(GetFileVersion)}( {nameof(fileName)}: '{fileName}' )");
        var version = new Version("0.0.0.0");
        if (!_fileWrapper.Exists(fileName))
        {
            _log.Warn($"{LogTag} File {fileName} does not exist");
            return version;
        }

        try
        {
#pragma warning disable CA1416
            var info = FileVersionInfo.GetVersionInfo(fileName);
            if (info.FileVersion != null)
            {
                if (!string.IsNullOrEmpty(info.FileVersion))
                {
                    version = Version.Parse(info.FileVersion);
                }
                else
                {
                    version = new Version(info.FileMajorPart, info.FileMinorPart, info.FileBuildPart,
                        info.FilePrivatePart);
                }
            }
#pragma warning restore CA1416
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        return version;
    }
    
    /// <summary>
    /// Works out the downloaded version, from the custom registry entry or from the file's version
    /// resource, and logs it next to the expected package version. The returned validity is decided
    /// by the SHA-256 comparison alone.
    /// </summary>
    protected virtual bool CheckDownloadedFile()
    {
        var isDownloadedFileValid = true;
        var downloadedVersion = Version.Parse("0.0.0.0");
        // In the custom-version branch, a registry read that fails or returns null leaves
        // downloadedVersion at 0.0.0.0.
        if (IsCustomVersion)
        {
            // für Anwendungen, die keine Versionen bereit stellen, und daher die Packet-Versionen in eigener Registry-Struktur persitieren müssen
            if (GetValueFromFromRegistry(RegistryKeyEvdanorCustomVersion,
                    RegistryValueEvdanorCustomVersion, out var installedVersion))
                if (installedVersion != null)
                    downloadedVersion = Version.Parse(installedVersion.ToString());
        }
        else
        {
            downloadedVersion = GetDownloadedVersion();
        }

        _log.Debug($"{LogTag} downloadedVersion: {downloadedVersion}");
        _log.Debug($"{LogTag} InstallerOptions.PackageInfo.FileVersion: {InstallerOptions.PackageInfo.FileVersion}");

        // The package's Crc value is passed as the expected SHA-256 string of DownloadFileName.
        var isHashValid = CheckHash(DownloadFileName, InstallerOptions.PackageInfo.Crc, out var hashOfFile);
        _log.Debug($"{LogTag} isHashValid: {isHashValid}");
        if (!isHashValid)
        {
            isDownloadedFileValid = false;
        }

        _log.Debug($"{LogTag} isDownloadedFileValid: {isDownloadedFileValid}");
        return isDownloadedFileValid;
    }

    /// <summary>
    /// Async twin of CheckDownloadedFile; only the hash computation is moved off the caller's
    /// thread, while the registry and version reads stay synchronous.
    /// </summary>
    protected virtual async Task<bool> CheckDownloadedFileAsync()
    {
        var isDownloadedFileValid = true;
        var downloadedVersion = Version.Parse("0.0.0.0");
        if (IsCustomVersion)
        {
            // für Anwendungen, die keine Versionen bereit stellen, und daher die Packet-Versionen in eigener Registry-Struktur persitieren müssen
            if (GetValueFromFromRegistry(RegistryKeyEvdanorCustomVersion,
                    RegistryValueEvdanorCustomVersion, out var installedVersion))
                if (installedVersion != null)
                    downloadedVersion = Version.Parse(installedVersion.ToString());
        }
        else
        {
            downloadedVersion = GetDownloadedVersion();
        }

        _log.Debug($"{LogTag} downloadedVersion: {downloadedVersion}");
        _log.Debug($"{LogTag} InstallerOptions.PackageInfo.FileVersion: {InstallerOptions.PackageInfo.FileVersion}");

        var isHashValid = await CheckHashAsync(DownloadFileName, InstallerOptions.PackageInfo.Crc);
        _log.Debug($"{LogTag} isHashValid: {isHashValid}");
        if (!isHashValid)
        {
            isDownloadedFileValid = false;
        }

        _log.Debug($"{LogTag} isDownloadedFileValid: {isDownloadedFileValid}");
        return isDownloadedFileValid;
    }

    /// <summary>
    /// Wraps the synchronous CheckHash in Task.Run and discards the computed hash.
    /// </summary>
    protected virtual Task<bool> CheckHashAsync(string fileName, string compareHashSha256)
    {
        return Task.Run(() =>
        {
            return CheckHash(fileName, compareHashSha256, out _);
        });
    }

    /// <summary>
    /// Returns true only when the file's SHA-256 string equals the expected one, ignoring case, so
    /// upper- and lower-case hex both match. A hashing exception is logged and gives false, and
    /// hashOfFile then stays empty.
    /// </summary>
    protected virtual bool CheckHash(string fileName, string compareHashSha256, out string hashOfFile)
    {
        hashOfFile = string.Empty;

        try
        {
            var hashStringSha256 = _hashHelper.Sha256File(fileName);
            hashOfFile = hashStringSha256;
            if (string.Equals(hashStringSha256, compareHashSha256,
                    StringComparison.CurrentCultureIgnoreCase))
                return true;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }

        return false;
    }

    /// <summary>
    /// Moves (not copies) the setup file from the application folder into
    /// InstallerOptions.Folders.DownloadFolder under the same file name. A missing source only logs
    /// an error, and exceptions are logged and swallowed, so callers get no result.
    /// </summary>
    public virtual void CopySetupFromApplicationToDownloadFolder(string applicationDirectory, string exeFileName)
    {
        _log.Info($"{LogTag} {nameof(CopySetupFromApplicationToDownloadFolder)}()");
        try
        {
            var applicationSetupFile = Path.Combine(applicationDirectory, exeFileName);
            var setupInDownloadFolder = Path.Combine(InstallerOptions.Folders.DownloadFolder, exeFileName);
            // This existence check uses System.IO.File directly, while the move goes through
            // _fileWrapper.
            if (File.Exists(applicationSetupFile))
                _fileWrapper.Move(applicationSetupFile, setupInDownloadFolder);
            else
                _log.Error($"{LogTag} file does not exist: '{applicationSetupFile}'");
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }

    /// <summary>
    /// Creates the target folder when needed and, by default, deletes an existing target first so
    /// the move can take its place. It returns false on any exception and true otherwise.
    /// </summary>
    protected virtual bool MoveFile(string sourceFile, string targetFile, bool deleteExistingFile = true)
    {
        _log.Info($"{LogTag} {nameof(MoveFile)}( {nameof(sourceFile)}: '{sourceFile}', {nameof(targetFile)}: '{targetFile}' )");
        try
        {
            var targetDir = Path.GetDirectoryName(targetFile);
            if (!_directoryWrapper.Exists(targetDir))
            {
                _directoryWrapper.CreateDirectory(targetDir);
            }

            if (deleteExistingFile && _fileWrapper.Exists(targetFile))
            {
                _fileWrapper.Delete(targetFile);
            }

            _fileWrapper.Move(sourceFile, targetFile);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handlers are attached before StartDownload so that progress and completion events from the
    /// downloader reach this class's events. Exceptions are only logged; the caller learns about
    /// failure from the hash check that follows.
    /// </summary>
    protected virtual void Download(string downloadUrl, string installerLocalPath)
    {
        _log.Info($"{LogTag} {nameof(Download)}()");
        _log.Debug($"{LogTag} downloadUrl: {downloadUrl}");
        _log.Debug($"{LogTag} installerLocalPath: {installerLocalPath}");
        try
        {
            _downloadComplete = false;
            _fileDownloader.DownloadProgressChanged += FileDownloader_DownloadProgressChanged;
            _fileDownloader.DownloadFileCompleted += FileDownloader_DownloadFileCompleted;
            // Marks in the result that a download was attempted; IsDownloaded and
            // DownloadSuccessful are set later by the completion handler.
            InstallerResult.IsDownloadInvoked = true;
            _fileDownloader.StartDownload(downloadUrl, installerLocalPath);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    /// <summary>
    /// Async variant of Download with the same handler wiring and exception handling, awaiting the
    /// downloader's StartDownloadAsync.
    /// </summary>
    public virtual async Task DownloadAsync(string downloadUrl, string installerLocalPath)
    {
        _log.Info($"{LogTag} {nameof(DownloadAsync)}()");
        _log.Debug($"{LogTag} downloadUrl: {downloadUrl}");
        _log.Debug($"{LogTag} installerLocalPath: {installerLocalPath}");
        try
        {
            _fileDownloader.DownloadProgressChanged += FileDownloader_DownloadProgressChanged;
            _fileDownloader.DownloadFileCompleted += FileDownloader_DownloadFileCompleted;
            InstallerResult.IsDownloadInvoked = true;
            await _fileDownloader.StartDownloadAsync(downloadUrl, installerLocalPath);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }
    }

    protected virtual Version GetDownloadedVersion()
    {
        var fileVersion = new Version("0.0.0.0");
        try
        {
            fileVersion = GetFileVersion(DownloadFileName);
        }
        catch (Exception e)
        {
            _log.Exception(e);
        }

        return fileVersion;
    }
    
    /// <summary>
    /// Base behaviour always reports not installed; subclasses with a real check override it. Run
    /// does not call it.
    /// </summary>
    public virtual bool IsInstalled()
    {
        return false;
    }

    protected virtual bool IsInstalledAndUpToDate()
    {
        _log.Info($"{LogTag} {nameof(IsInstalledAndUpToDate)}()");

        var installedVersion = VersionHelper.GetVersionWith4Parts(GetInstalledVersion());
        _log.Debug($"{LogTag} installedVersion: {installedVersion}");

        var compareVersionForIsInstalled = VersionHelper.GetVersionWith4Parts(CompareVersionForIsInstalled);
        _log.Debug($"{LogTag} CompareVersionForIsInstalled: {compareVersionForIsInstalled}");
        if (installedVersion < compareVersionForIsInstalled)
        {
            return false;
        }

        return true;
    }
    
    protected virtual Version GetInstalledVersion()
    {
        return GetInstalledVersionFromRegistry();
    }

    /// <summary>
    /// Picks the custom registry location when IsCustomVersion is set, otherwise the package's own
    /// RegistryKey and RegistryValue.
    /// </summary>
    protected virtual Version GetInstalledVersionFromRegistry()
    {
        if (IsCustomVersion)
            return GetInstalledVersionFromRegistry(RegistryKeyEvdanorCustomVersion,
                RegistryValueEvdanorCustomVersion);
        return GetInstalledVersionFromRegistry(RegistryKey, RegistryValue);
    }

    protected Version GetInstalledVersionFromRegistry(string registryKey, string registryValue)
    {
        _log.Info($"{LogTag} {nameof(GetInstalledVersionFromRegistry)}()");
        var version = new Version("0.0.0.0");
        if (string.IsNullOrEmpty(registryKey) || string.IsNullOrEmpty(registryValue))
        {
            _log.Warn($"{LogTag} no RegistryKey and/or RegistryValue provided");
            return version;
        }

        if (_registryHelper.TryGetRegistryValue(registryKey, registryValue, null, out var installedVersion))
            if (installedVersion != null)
            {
                _log.Debug($"{LogTag} found version: {installedVersion}");
                version = Version.Parse(installedVersion.ToString());
            }

        return version;
    }

    /// <summary>
    /// Returns true whenever the registry read succeeds, even if the value itself is null; the
    /// callers in CheckDownloadedFile check for null separately.
    /// </summary>
    protected bool GetValueFromFromRegistry(string registryKey, string registryValue, out object value)
    {
        _log.Info($"{LogTag} {nameof(GetValueFromFromRegistry)}()");
        value = null;
        if (string.IsNullOrEmpty(registryKey) || string.IsNullOrEmpty(registryValue))
        {
            _log.Warn($"{LogTag} no RegistryKey and/or RegistryValue provided");
            return false;
        }

        if (_registryHelper.TryGetRegistryValue(registryKey, registryValue, null, out var tmpValue))
        {
            value = tmpValue;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the version as a string value through the elevator helper, creating the key if it
    /// does not exist, so the write can reach HKLM even from an unelevated process. It returns
    /// false only when the call throws.
    /// </summary>
    protected bool TrySaveInstalledCustomVersionToRegistry(string registryKey, string registryValue,
        string customVersion)
    {
        _log.Info($"{LogTag} {nameof(TrySaveInstalledCustomVersionToRegistry)}( {nameof(registryKey)}: '{registryKey}', {nameof(registryValue)}: '{registryValue}', {nameof(customVersion)}: '{customVersion}' )");
        try
        {
            _evdanorElevatorHelper.ModifyRegistryWithElevator(
                RegistryModifyMode.CreateKeyIfNotExistsSetValue,
                registryKey,
                registryValue,
                customVersion,
                registryValueKind: RegistryValueKind.String,
                registryView: RegistryView.Default);
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// The progress handler is detached in finally, so repeated calls do not stack subscriptions on
    /// the shared _zip instance. Any failure returns false.
    /// </summary>
    protected virtual bool Extract(string zipFile, string targetFolder)
    {
        _log.Info($"{LogTag} {nameof(Extract)}( {nameof(zipFile)}: '{zipFile}', {nameof(targetFolder)}: '{targetFolder}' )");
        try
        {
            _zip.ExtractProgress += OnExtractProgress;
            _zip.Init(zipFile);
            _zip.ExtractToDirectory(targetFolder);
            return true;
        }
        catch (Exception e)
        {
            _log.Exception(e);
            return false;
        }
        finally
        {
            _zip.ExtractProgress -= OnExtractProgress;
        }
    }

    /// <summary>
    /// Runs Init and ExtractToDirectory on the thread pool; exceptions inside the task are logged
    /// and give false.
    /// </summary>
    protected virtual Task<bool> ExtractAsync(string zipFile, string targetFolder)
    {
        _log.Info($"{LogTag} {nameof(ExtractAsync)}( {nameof(zipFile)}: '{zipFile}', {nameof(targetFolder)}: '{targetFolder}' )");
        return System.Threading.Tasks.Task.Run(() =>
        {
            try
            {
                _zip.ExtractProgress += OnExtractProgress;
                _zip.Init(zipFile);
                _zip.ExtractToDirectory(targetFolder);
                _zip.ExtractProgress -= OnExtractProgress;
                return true;
            }
            catch (Exception e)
            {
                _log.Exception(e);
                return false;
            }
        });
    }

    /// <summary>
    /// Exactly one install route runs: msiexec through the elevator when InstallMsi is set;
    /// otherwise the elevator when InstallUseElevator is set; otherwise a direct process run,
    /// elevated if InstallAsAdmin is set.
    /// </summary>
    protected virtual bool StartInstall()
    {
        var installationOk = false;
        InstallerResult.IsInstallationInvoked = true;
        // After a successful install with IsCustomVersion, the package version from
        // InstallerOptions is stored in the custom registry entry, and the IsInstalledAndUpToDate
        // check reads it on later runs. A failed save is not reflected in the return value.
        if (InstallMsi)
        {
            installationOk = InstallWithMsi(DownloadFileName, InstallerMsiArguments);
        }
        else
        {
            if (InstallUseElevator)
            {
                installationOk = InstallWithElevator(_evdanorElevatorHelper, DownloadFileName, InstallerArguments);
            }
            else
            {
                installationOk = Install(DownloadFileName, InstallerArguments, InstallAsAdmin);
            }
        }

        // Installation erfolgreich, wenn eigenes Registry-Structure verwendet wird -> Version in Registry sichern
        if (IsCustomVersion & installationOk)
            TrySaveInstalledCustomVersionToRegistry(RegistryKeyEvdanorCustomVersion,
                RegistryValueEvdanorCustomVersion, InstallerOptions.PackageInfo.Version.ToString());

        // IsInstalled is set to true whatever the outcome; InstallSuccessful carries the actual
        // result.
        InstallerResult.IsInstalled = true;
        InstallerResult.InstallSuccessful = installationOk;
        return installationOk;
    }

    /// <summary>
    /// Success means exit code 0 from the process. Any other code, or an exception while starting
    /// it, gives false.
    /// </summary>
    protected virtual bool Install(string installerLocalPath, string installerArguments, bool runAsAdmin)
    {
        _log.Info($"{LogTag} {nameof(Install)}()");
        var success = false;
        try
        {
            var exitCode = _processUtil2.RunProcess(installerLocalPath, installerArguments, runAsAdmin, out var output);
            _log.Debug($"{LogTag} RunProcess - returned: {exitCode}, output: '{output}'");
            success = exitCode == 0;
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
        }

        return success;
    }

    /// <summary>
    /// Success only means that RunWithElevator did not throw; no exit code is inspected on this
    /// route.
    /// </summary>
    protected virtual bool InstallWithElevator(IEvdanorElevatorHelper evdanorElevatorHelper, string installerLocalPath,
        string installerArguments)
    {
        _log.Info($"{LogTag} {nameof(InstallWithElevator)}()");
        var success = false;
        try
        {
            evdanorElevatorHelper.RunWithElevator(installerLocalPath, installerArguments);
            success = true;
        }
        catch (Exception exception)
        {
            _log.Exception(exception);
        }

        return success;
    }

    /// <summary>
    /// Failure to create the log folder is logged but does not stop the install. For a
    /// DownloadFileName of setup.msi, msiexec receives /i "setup.msi" followed by
    /// InstallerMsiArguments.
    /// </summary>
    private bool InstallWithMsi(string downloadFileName, string installerMsiArguments)
    {
        _log.Info($"{LogTag} {nameof(InstallWithMsi)}( {nameof(downloadFileName)}: '{downloadFileName}', {nameof(installerMsiArguments)}: '{installerMsiArguments}' )");
        try
        {
            if (!_directoryWrapper.Exists(MsiLogPath))
            {
                _directoryWrapper.CreateDirectory(MsiLogPath);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        var installerPath = "msiexec";
        var msiArguments = $"/i \"{downloadFileName}\" {installerMsiArguments}";
        return InstallWithElevator(_evdanorElevatorHelper, installerPath, msiArguments);
    }

    /// <summary>
    /// Base implementation does nothing and reports false; the same holds for UninstallAsync below.
    /// </summary>
    public virtual bool Uninstall()
    {
        _log.Info($"{LogTag} {nameof(Uninstall)}()");
        return false;
    }

    public virtual System.Threading.Tasks.Task<bool> UninstallAsync()
    {
        _log.Info($"{LogTag} {nameof(UninstallAsync)}()");
        return System.Threading.Tasks.Task.FromResult(false);
    }

    /// <summary>
    /// Returns true only for exit code 0 from the elevated cmd process, and logs the result either
    /// way.
    /// </summary>
    protected virtual bool CopyAsAdmin(string sourceFile, string targetFile)
    {
        // according to documentation permissions for the directories\files are checked 
        // https://learn.microsoft.com/en-us/windows/win32/fileio/moving-a-file#determining-whether-files-can-be-moved-or-directories-can-be-merged
        // if ERROR_ALREADY_EXISTS is set in flags, Win32 api replaces existing files
        // -> command-line move can be used
        var exitCode = _processUtil2.RunProcess("cmd.exe", $"/C move /Y \"{sourceFile}\" \"{targetFile}\"", true,
            out var output);
        _log.Result(exitCode == 0, $"copy of '{sourceFile}' to '{targetFile}' with cmd.exe as admin returned {exitCode} and output: '{output}'");
        return exitCode == 0;
    }

    /// <summary>
    /// Fire-and-forget through the elevator: nothing is returned, so callers cannot tell whether
    /// the move succeeded.
    /// </summary>
    protected virtual void CopyWithElevator(string sourceFile, string targetFile)
    {
        _evdanorElevatorHelper.RunWithElevator("cmd.exe", $"/C move /Y \"\"{sourceFile}\"\" \"\"{targetFile}\"\"");
    }

    /// <summary>
    /// The outcome is only logged; callers receive no result.
    /// </summary>
    protected virtual void DeleteAsAdmin(string file)
    {
        var exitCode = _processUtil2.RunProcess(@"C:\Windows\System32\cmd.exe", $"/C del \"{file}\"", true,
            out var output);
        _log.Result(exitCode == 0, $"delete file '{file}' with cmd.exe returned {exitCode} and output: '{output}'");
    }

    /// <summary>
    /// Each step runs only if its flag is set. The installer file is deleted before the desktop
    /// link is removed.
    /// </summary>
    protected virtual void CleanUp()
    {
        _log.Info($"{LogTag} {nameof(CleanUp)}()");
        if (CleanUpDeleteInstaller)
        {
            DeleteDownloadedFile();
        }

        if (CleanUpRemoveDesktopIcon)
        {
            var deleteDesktopLink = DeleteDesktopLink(CleanUpDesktopLink, InstallAsAdmin, InstallUseElevator);
            _log.Debug($"{LogTag} {nameof(deleteDesktopLink)}: {deleteDesktopLink}");
        }
    }

    /// <summary>
    /// Returns false if the link does not exist. Otherwise it deletes directly when neither flag is
    /// set; with runOnElevator set, the elevator is used even if runAsAdmin is also true; with only
    /// runAsAdmin set, an elevated cmd del is used. Success is judged afterwards by whether the
    /// link file is gone.
    /// </summary>
    protected virtual bool DeleteDesktopLink(string link, bool runAsAdmin, bool runOnElevator)
    {
        _log.Info($"{LogTag} {nameof(DeleteDesktopLink)}()");
        try
        {
            if (_fileWrapper.Exists(link))
            {
                if (!runAsAdmin && !runOnElevator)
                {
                    _fileWrapper.Delete(link);
                }
                else
                {
                    var filePath = @"C:\Windows\System32\cmd.exe";
                    var fileArgs = "/C del \"" + link + "\"";
                    if (runOnElevator)
                    {
                        _evdanorElevatorHelper.RunWithElevator(filePath, fileArgs);
                    }
                    else
                    {
                        var exitCode = _processUtil2.RunProcess(filePath, fileArgs, true, out var output);
                        _log.Debug($"{LogTag} exitCode: {exitCode}; output: {output}");
                    }
                }

                return !_fileWrapper.Exists(link);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }

        return false;
    }

    /// <summary>
    /// Failures are logged inside TryDeleteFile and the result is ignored, so cleanup continues.
    /// </summary>
    protected virtual void DeleteDownloadedFile()
    {
        _log.Info($"{LogTag} {nameof(DeleteDownloadedFile)}()");
        TryDeleteFile(DownloadFileName);
    }

    /// <summary>
    /// Returns true only when the file existed and the delete did not throw; a missing file gives
    /// false.
    /// </summary>
    protected bool TryDeleteFile(string file)
    {
        try
        {
            if (_fileWrapper.Exists(file))
            {
                _fileWrapper.Delete(file);
                return true;
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }

        return false;
    }

    /// <summary>
    /// Relays downloader progress to subscribers with the downloader as sender.
    /// </summary>
    private void FileDownloader_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
    {
        if (DownloadProgressChanged != null)
        {
            DownloadProgressChanged(sender, e);
        }
    }

    /// <summary>
    /// Marks the download as complete and successful in _downloadComplete and InstallerResult, then
    /// forwards the completion event.
    /// </summary>
    private void FileDownloader_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {
        _log.Info($"{nameof(FileDownloader_DownloadFileCompleted)}");
        _downloadComplete = true;
        InstallerResult.IsDownloaded = true;
        InstallerResult.DownloadSuccessful = true;
        DownloadFileCompleted?.Invoke(sender, e);
    }

    private void OnActionMessageChanged(string message)
    {
        // The sender passed is the type DependencyInstaller rather than this instance, so handlers
        // cannot tell which installer raised the message by sender.
        ActionChangedMessage?.Invoke(typeof(DependencyInstaller), message);
    }

    /// <summary>
    /// Forwards zip progress; Extract and ExtractAsync attach this handler for the duration of an
    /// extraction.
    /// </summary>
    private void OnExtractProgress(object sender, ExtractProgressEventArgs e)
    {
        ExtractProgress?.Invoke(sender, e);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
