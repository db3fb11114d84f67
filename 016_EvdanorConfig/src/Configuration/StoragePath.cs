/*
 * Maps each PathType to a folder path, and offers one getter per folder. Most getters combine a
 * name onto a parent getter such as the user storage root, the transfer folder or the fixed
 * install root. GetPath and GetProfilePath resolve the type and then, in this order, optionally
 * lowercase it, create the folder and append a trailing separator. The user storage root is
 * computed once from ApplicationDataPath and cached, so later changes to ApplicationDataPath do
 * not move it; SetUserStoragePath replaces it directly. GetInstance hands out one shared object,
 * so a change made through it is seen by every caller that uses GetInstance.
 */
using System;
using System.IO;
using System.Linq;
using Evdanor.Config.Interfaces;

namespace Evdanor.Config.Configuration;

/// <summary>
/// Central resolver for every working folder. Most folders sit under the user storage root, which
/// is CommonApplicationData plus the company folder unless SetUserStoragePath replaces it. Install,
/// binary, update and download folders are fixed under C:\Evdanor.
/// </summary>
public class StoragePath : IStoragePath
{
    /// <summary>
    /// Bare drive letters; GetExportPath and GetScanSourcePath add the colon and the separator.
    /// </summary>
    private const string MAIN_DRIVE_NAME = "C";
    private const string EXTERNAL_DRIVE_NAME = "D";

    /// <summary>
    /// Folder name appended to the application data path to form the default user storage root.
    /// </summary>
    private const string COMPANY_NAME = "Sample Vendor Ltd";
    /// <summary>
    /// Folder names under the user storage root: one for the main app's config and one for the
    /// transfer app's folders.
    /// </summary>
    private const string EVDANOR_APP = "Evdanor";
    private const string EVDANOR_TRANSFER_APP = "evdanor.Transfer";

    /// <summary>
    /// Filled from CommonApplicationData on the first read. Assigning null makes the next read
    /// query the system folder again.
    /// </summary>
    private string _applicationDataPath;
    public string ApplicationDataPath
    {
        get { return _applicationDataPath ??= Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData); }
        set { _applicationDataPath = value; }
    }
    /// <summary>
    /// Creates the shared instance on the first call and returns it afterwards. Objects made with
    /// new StoragePath() keep their own separate state.
    /// </summary>
    public static IStoragePath GetInstance()
    {
        return _instance ??= new StoragePath();
    }

    private static IStoragePath _instance;

    /// <summary>
    /// Null until GetUserStoragePath first runs or SetUserStoragePath is called. Once set, it takes
    /// precedence over ApplicationDataPath.
    /// </summary>
    private string _userStoragePath;

    /// <summary>
    /// Resolves pathType, then lowercases it, creates the folder and appends a separator, in that
    /// order. Because lowering comes before creation, a folder created here gets the lowercased
    /// name. The separator is added only after creation. Example: LogFiles with appendSlash true
    /// gives &lt;storage&gt;\evdanor.LogFiles\.
    /// </summary>
    public string GetPath(PathType pathType, bool appendSlash = false, bool createPath = false, bool lowerPathName = false)
    {
        var path = GetPathForType(pathType);
        if (lowerPathName)
        {
            path = path.ToLower();
        }

        if (createPath)
        {
            CreatePathIfNotExists(path);
        }

        if (appendSlash)
        {
            path = AppendSlash(path);
        }

        return path;
    }

    /// <summary>
    /// Like the other overload but joins subFolder onto the resolved path, with no lowercasing.
    /// Combine is skipped when either part is empty, so an empty subFolder returns the base folder
    /// unchanged. A rooted subFolder replaces the base entirely, as Path.Combine does.
    /// </summary>
    public string GetPath(PathType pathType, string subFolder, bool appendSlash = false, bool createPath = false)
    {
        var path = GetPathForType(pathType);
        if (!string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(subFolder))
        {
            path = Path.Combine(path, subFolder);
        }

        if (createPath)
        {
            CreatePathIfNotExists(path);
        }

        if (appendSlash)
        {
            path = AppendSlash(path);
        }

        return path;
    }

    /// <summary>
    /// Creates the folder along with any missing parents; an existing folder is left untouched.
    /// </summary>
    public void CreatePath(string path)
    {
        CreatePathIfNotExists(path);
    }

    /// <summary>
    /// Calls each getter with appendSlash left false, so separators come only from the public
    /// callers. Several types share one folder. The four token types and MicrosoftToken all resolve
    /// to the transfer Token folder. Both structure cache types resolve to StructureCache.
    /// LocalApplicationData and Log both resolve to the per-user local application data folder. An
    /// unlisted value throws ArgumentOutOfRangeException.
    /// </summary>
    private string GetPathForType(PathType pathType)
    {
        string path = string.Empty;

        switch (pathType)
        {
            case PathType.ApplicationData:
                path = GetApplicationDataPath();
                break;

            case PathType.AppData:
                path = GetAppDataPath();
                break;

            case PathType.UserStorage:
                path = GetUserStoragePath();
                break;

            case PathType.BackupFiles:
                path = GetBackupFilesPath();
                break;
            
            case PathType.BackupCacheFiles:
                path = GetBackupCacheFilesPath();
                break;
            
            case PathType.BackupConfigFiles:
                path = GetBackupConfigFilesPath();
                break;

            case PathType.BinaryFiles:
                path = GetBinaryFilesPath();
                break;

            case PathType.BrowserUserDataFolder:
                path = GetBrowserUserDataFolder();
                break;

            case PathType.CacheFiles:
                path = GetCacheFilesPath();
                break;

            case PathType.Desktop:
                path = GetDesktopPath();
                break;

            case PathType.Export:
                path = GetExportPath();
                break;
            
            case PathType.PublicDesktop:
                path = GetPublicDesktopPath();
                break;

            case PathType.LogFiles:
                path = GetLogFilesPath();
                break;

            case PathType.LogFilesArchiv:
                path = GetLogFilesArchivPath();
                break;
            
            case PathType.KiModels:
                path = GetKiModelsPath();
                break;
            
            case PathType.KiTrainData:
                path = GetKiTrainDataPath();
                break;
            
            case PathType.KiPredict:
                path = GetKiPredictPath();
                break;
            
            case PathType.KiPredictModels:
                path = GetKiPredictModelsPath();
                break;

            case PathType.EvdanorAutostart:
                path = GetEvdanorAutostartPath();
                break;

            case PathType.EvdanorConfig:
                path = GetEvdanorConfigPath();
                break;

            case PathType.EvdanorDatabase:
                path = GetEvdanorDatabasePath();
                break;

            case PathType.EvdanorElevatorPath:
                path = GetEvdanorElevatorPath();
                break;

            case PathType.EvdanorStyle:
                path = GetEvdanorStylePath();
                break;

            case PathType.EvdanorTemp:
                path = GetEvdanorTempPath();
                break;

            case PathType.EvdanorTransfer:
                path = GetEvdanorTransferPath();
                break;

            case PathType.EvdanorTransferConfig:
                path = GetEvdanorTransferConfigPath();
                break;

            case PathType.EvdanorTransferCacheFiles:
                path = GetEvdanorTransferCacheFilesPath();
                break;

            case PathType.EvdanorTransferDatabase:
                path = GetEvdanorTransferDatabasePath();
                break;

            case PathType.EvdanorTransferStructureCache:
            case PathType.EvdanorTransferStructureProfileCache:
                path = GetEvdanorTransferStructureCachePath();
                break;

            case PathType.EvdanorTransferToken:
            case PathType.AgendaTransferToken:
            case PathType.PersonnelTransferToken:
            case PathType.EvdanorTransferTokenProfile:
                path = GetEvdanorTransferTokenPath();
                break;

            case PathType.UnitTest:
                path = GetUnitTestPath();
                break;

            case PathType.UnitTestAusgabe:
                path = GetUnitTestAusgabePath();
                break;

            case PathType.UserDocuments:
                path = GetUserDocumentsPath();
                break;

            case PathType.Downloads:
                path = GetDownloadsPath();
                break;

            case PathType.Update:
                path = GetUpdatePath();
                break;

            case PathType.Temp:
                path = GetTempPath();
                break;

            case PathType.WebView2UserDataFolder:
                path = GetWebView2UserDataFolder();
                break;
            
            case PathType.CrashFiles:
                path = GetCrashFilesPath();
                break;
            
            case PathType.FourEyesHold:
                path = GetFourEyesHoldPath();
                break;
            
            case PathType.MicrosoftToken:
                path = GetEvdanorTransferTokenPath();
                break;
            
            case PathType.KiRaService:
                path = GetKiRaServicePath();
                break;
            
            case PathType.UserStartup:
                path = GetUserStartup();
                break;
            
            case PathType.CommonStartup:
                path = GetCommonStartup();
                break;
            
            case PathType.WorkflowProcessingWorkflowJobs:
                path = GetWorkflowProcessingWorkflowJobsPath();
                break;

            case PathType.LocalApplicationData:
            case PathType.Log:
                path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                break;

            case PathType.SecureBootCheckerEXE:
                // SecureBootChecker sits directly under the fixed install root, not inside its bin
                // folder.
                path = Path.Combine(GetBinaryFilesPath(), "SecureBootChecker");
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(pathType), pathType, null);
        }

        return path;
    }

    private string GetApplicationDataPath(bool appendSlash = false)
    {
        var path = ApplicationDataPath;
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// On first use, builds the default root from ApplicationDataPath plus the company folder, for
    /// example &lt;common app data&gt;\&lt;company folder&gt;. Afterwards it returns the cached
    /// value.
    /// </summary>
    public string GetUserStoragePath(bool appendSlash = false)
    {
        if (_userStoragePath == null)
        {
            var appDataPath = GetApplicationDataPath();
            _userStoragePath = Path.Combine(appDataPath, COMPANY_NAME);
        }

        return appendSlash ? _userStoragePath + Path.DirectorySeparatorChar : _userStoragePath;
    }

    /// <summary>
    /// Resources\ColorProfile inside the install bin folder, so it does not follow
    /// SetUserStoragePath.
    /// </summary>
    public string GetColorProfilePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorBinaryPath(), "Resources", "ColorProfile");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetAppDataPath(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Replaces the root used by every getter built on GetUserStoragePath. Passing null restores
    /// the default on the next call, recomputed from the current ApplicationDataPath.
    /// </summary>
    public void SetUserStoragePath(string userStoragePath)
    {
        _userStoragePath = userStoragePath;
    }

    /// <summary>
    /// Parent folder of the backup cache and backup config folders below.
    /// </summary>
    public string GetBackupFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.Backups");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    public string GetBackupCacheFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetBackupFilesPath(), "CacheFiles");

        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    public string GetBackupConfigFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetBackupFilesPath(), "ConfigFiles");

        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Returns the same fixed root as GetEvdanorInstallPath. The downloads, update, unit test,
    /// elevator and SecureBootChecker folders are built on this one.
    /// </summary>
    public string GetBinaryFilesPath(bool appendSlash = false)
    {
        var path = @"C:\Evdanor";
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }
        
        return path;
    }

    public string GetCacheFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.CacheFiles");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    /// <summary>
    /// Nested inside the cache folder: &lt;storage&gt;\evdanor.CacheFiles\evdanor.CrashFiles.
    /// </summary>
    public string GetCrashFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetCacheFilesPath(), "evdanor.CrashFiles");

        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetFourEyesHoldPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.Reviews");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    // https://learn.microsoft.com/en-us/dotnet/api/system.environment.specialfolder?redirectedfrom=MSDN&view=net-8.0
    public string GetDesktopPath(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The all-users desktop, as opposed to the current user's desktop from GetDesktopPath.
    /// </summary>
    public string GetPublicDesktopPath(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
        
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Also the parent of the Archiv folder returned by GetLogFilesArchivPath.
    /// </summary>
    public string GetLogFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.LogFiles");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    public string GetLogFilesArchivPath(bool appendSlash = false)
    {
        // Archive sits inside the log folder. Example: <storage>\evdanor.LogFiles\Archiv.
        var path = Path.Combine(GetUserStoragePath(), "evdanor.LogFiles", "Archiv");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Resolves to the same folder as GetEvdanorTempPath, &lt;storage&gt;\evdanor.Temp, but is
    /// built directly rather than through GetPath.
    /// </summary>
    public string GetLogAndConfigTempFilesArchivPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.Temp");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The models and training data folders live under user storage, so they follow
    /// SetUserStoragePath, unlike the predict folders under the install root.
    /// </summary>
    public string GetKiModelsPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.KI.Models");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    public string GetKiTrainDataPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.KI.TrainData");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Placed under the fixed install root, so this folder and its models subfolder stay put when
    /// the storage root is moved.
    /// </summary>
    public string GetKiPredictPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorInstallPath(), "predict");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetKiPredictModelsPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetKiPredictPath(), "models");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetKiRaServicePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorInstallPath(), "evdanor.RA");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorInstallPath(bool appendSlash = false)
    {
        var path = @"C:\Evdanor";
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorAutostartPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorInstallPath(), "Autostart");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The bin folder. GetEvdanorElevatorPath reaches the same folder, and GetColorProfilePath
    /// builds on it.
    /// </summary>
    public string GetEvdanorBinaryPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorInstallPath(), "bin");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    public string GetEvdanorDatabasePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), EVDANOR_APP, "Database");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    
    /// <summary>
    /// The main app's config folder, which is also the parent of its Database folder.
    /// </summary>
    public string GetEvdanorConfigPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), EVDANOR_APP);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorStylePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.Style");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The subfolder text contains a forward slash, which Combine leaves as it is, so the result
    /// reads &lt;storage&gt;\PdfMover/Setting. Windows file APIs accept either separator.
    /// </summary>
    public string GetPdfMoverSettingPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "PdfMover/Setting");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Parent folder of the email Config folder returned by GetEvdanorEmailConfigPath.
    /// </summary>
    public string GetEvdanorEmailPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), "evdanor.Email");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorEmailConfigPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorEmailPath(), "Config");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Root of the transfer app's folders. The token, structure cache, cache, database and config
    /// folders are all combined onto it.
    /// </summary>
    public string GetEvdanorTransferPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUserStoragePath(), EVDANOR_TRANSFER_APP);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorTransferConfigPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), "Config");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorTransferTokenProfilePath(string profile, bool appendSlash = false)
    {
        // The profile is embedded in the second argument, so a rooted or ".." profile value is not
        // caught by Combine. Example: profile "p1" gives <storage>\evdanor.Transfer\Token\p1.
        var path = Path.Combine(GetEvdanorTransferPath(), $"Token{Path.DirectorySeparatorChar}{profile}");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    /// <summary>
    /// The profile's folder inside StructureCache, built the same way as the token profile path.
    /// Profile "p1" gives &lt;storage&gt;\evdanor.Transfer\StructureCache\p1.
    /// </summary>
    public string GetEvdanorTransferStructureCacheProfilePath(string profile, bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), $"StructureCache{Path.DirectorySeparatorChar}{profile}");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }
    /// <summary>
    /// The shared token folder that GetPathForType returns for all token types. The per-profile
    /// token folders sit inside it.
    /// </summary>
    public string GetEvdanorTransferTokenPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), "Token");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorTransferCacheFilesPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), "CacheFiles");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorTransferDatabasePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), "Database");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorTransferStructureCachePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTransferPath(), "StructureCache");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetEvdanorElevatorPath(bool appendSlash = false)
    {
        // Same folder as GetEvdanorBinaryPath, since GetBinaryFilesPath and
        // GetEvdanorInstallPath both return C:\Evdanor.
        var path = Path.Combine(GetBinaryFilesPath(), "bin");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetExportPath(bool appendSlash = false)
    {
        // Uses D when a non-CD, non-network D: drive exists, otherwise C. Example: with a local D:
        // the result is D:\Evdanor\Export.
        var path = $@"{GetDrive()}:\Evdanor\Export";
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The unit test folders sit under the fixed install root, not under user storage.
    /// </summary>
    public string GetUnitTestPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetBinaryFilesPath(), "UnitTests");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetUnitTestAusgabePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetUnitTestPath(), "UnitTestAusgabe");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    public string GetUserDocumentsPath(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The Downloads and Update folders sit under the fixed install root and are unaffected by
    /// SetUserStoragePath.
    /// </summary>
    public string GetDownloadsPath(bool appendSlash = false)
    {
        var path = Path.Combine(GetBinaryFilesPath(), "Downloads");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;

    }

    public string GetUpdatePath(bool appendSlash = false)
    {
        var path = Path.Combine(GetBinaryFilesPath(), "Update");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;

    }

    /// <summary>
    /// EvdanorTransferToken, EvdanorTransferTokenProfile and AgendaTransferToken map to
    /// Token\&lt;profile&gt;, and EvdanorTransferStructureProfileCache maps to
    /// StructureCache\&lt;profile&gt;. Any other type yields an empty string.
    /// </summary>
    private string GetProfilePathForType(PathType pathType, string profile)
    {
        string path = string.Empty;

        switch (pathType)
        {
            case PathType.EvdanorTransferToken:
            case PathType.EvdanorTransferTokenProfile:
            case PathType.AgendaTransferToken:
                path = GetEvdanorTransferTokenProfilePath(profile);
                break;

            case PathType.EvdanorTransferStructureProfileCache:
                path = GetEvdanorTransferStructureCacheProfilePath(profile);
                break;
        }

        return path;
    }

    /// <summary>
    /// Follows the same order as GetPath. With createPath, the profile's Token folder is created
    /// too, whatever pathType is. For example, a structure cache request for profile p1 also
    /// creates &lt;storage&gt;\evdanor.Transfer\Token\p1.
    /// </summary>
    public string GetProfilePath(string profile, PathType pathType, bool appendSlash = false, bool createPath = false, bool lowerPathName = false)
    {
        var path = GetProfilePathForType(pathType, profile);
        if (lowerPathName)
        {
            path = path.ToLower();
        }

        if (createPath)
        {
            CreatePathIfNotExists(path);

            // create Token path
            var tokenPath = GetProfilePathForType(PathType.EvdanorTransferTokenProfile, profile);
            CreatePathIfNotExists(tokenPath);
        }

        if (appendSlash)
        {
            path = AppendSlash(path);
        }

        return path;
    }

    /// <summary>
    /// The per-user system temp folder from Path.GetTempPath, which does not depend on the storage
    /// root.
    /// </summary>
    public string GetTempPath(bool appendSlash = false)
    {
        var path = Path.GetTempPath();
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Goes through GetPath with UserStorage and no createPath, so it only resolves
    /// &lt;storage&gt;\evdanor.Temp and does not create it.
    /// </summary>
    public string GetEvdanorTempPath(bool appendSlash = false)
    {
        var path = GetPath(PathType.UserStorage, "evdanor.Temp");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The browser and WebView2 user data folders both live inside the storage temp folder.
    /// </summary>
    public string GetBrowserUserDataFolder(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTempPath(), "Browser-UserDataFolder");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// Returns only the root of the fixed external letter: "D:", or "D:\" with appendSlash.
    /// Path.Combine with a single argument returns it unchanged. No drive lookup is done here,
    /// unlike in GetExportPath.
    /// </summary>
    public string GetScanSourcePath(bool appendSlash = false)
    {
        string path = $"{GetExternalDrive()}:";
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return Path.Combine(path);
    }

    public string GetWebView2UserDataFolder(bool appendSlash = false)
    {
        var path = Path.Combine(GetEvdanorTempPath(), "WebView2-UserDataFolder");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return path;
    }

    /// <summary>
    /// The current user's Startup folder; GetCommonStartup returns the all-users one.
    /// </summary>
    public string GetUserStartup(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return Path.Combine(path);
    }


    public string GetCommonStartup(bool appendSlash = false)
    {
        var path = Environment.GetFolderPath(Environment.SpecialFolder.CommonStartup);
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }

        return Path.Combine(path);
    }

    /// <summary>
    /// The subfolder text contains a backslash, which gives two nested levels:
    /// &lt;storage&gt;\evdanor.WorkflowProcessing\WorkflowJobs.
    /// </summary>
    public string GetWorkflowProcessingWorkflowJobsPath(bool appendSlash = false)
    {
        var path = GetPath(PathType.UserStorage, @"evdanor.WorkflowProcessing\WorkflowJobs");
        if (appendSlash)
        {
            path += Path.DirectorySeparatorChar;
        }
        return path;
    }

    /// <summary>
    /// Drops CD and network drives, then picks the external letter only if a drive whose root name
    /// is exactly "D:\" remains; fixed and removable drives both count. Example: if D: is a DVD
    /// drive it is filtered out, so the result is C.
    /// </summary>
    private string GetDrive()
    {
        var drive = MAIN_DRIVE_NAME;

        var driveCheck = DriveInfo.GetDrives().Where(d => d.DriveType != DriveType.CDRom 
                                                          && d.DriveType != DriveType.Network).ToArray();
        if (driveCheck.Length > 0)
        {
            var externalDrive = driveCheck.FirstOrDefault(d => d.Name == $"{EXTERNAL_DRIVE_NAME}:\\");

            if (externalDrive != default)
            {
                drive = EXTERNAL_DRIVE_NAME;
            }
        }

        return drive;
    }

    private string GetExternalDrive()
    {
        return EXTERNAL_DRIVE_NAME;
    }

    /// <summary>
    /// Appends the separator without checking whether the path already ends with one.
    /// </summary>
    private string AppendSlash(string path)
    {
        return $"{path}{Path.DirectorySeparatorChar}";
    }
    
    /// <summary>
    /// CreateDirectory also builds every missing parent, so a nested path such as the workflow jobs
    /// folder is created in one call.
    /// </summary>
    private void CreatePathIfNotExists(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

}
