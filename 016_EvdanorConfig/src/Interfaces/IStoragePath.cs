/*
 * Resolves directory paths for the locations named in PathType. It offers a general GetPath lookup
 * plus one getter per location, several of which have no matching PathType member. Each method can
 * append a trailing separator, some can also create the directory, and the first GetPath can
 * lowercase the name. ApplicationDataPath and SetUserStoragePath are the only members that set
 * roots.
 */
using Evdanor.Config.Configuration;

namespace Evdanor.Config.Interfaces
{
    public interface IStoragePath
    {
        /// <summary>
        /// This is the only property, and it is read-write, unlike the getters below.
        /// </summary>
        string ApplicationDataPath { get; set; }

        /// <summary>
        /// Every flag defaults to false, so GetPath(type) passes false for each one.
        /// </summary>
        string GetPath(PathType pathType, bool appendSlash = false, bool createPath = false, bool lowerPathName = false);
        /// <summary>
        /// A string second argument selects this overload and a bool selects the one above. This
        /// overload has no lowerPathName flag.
        /// </summary>
        string GetPath(PathType pathType, string subFolder, bool appendSlash = false, bool createPath = false);
        void CreatePath(string path);

        string GetUserStoragePath(bool appendSlash = false);

        string GetEvdanorAutostartPath(bool appendSlash = false);

        /// <summary>
        /// This parameter is spelled appendslash, as are the three below, so named arguments must
        /// use that exact case, for example GetEvdanorConfigPath(appendslash: true).
        /// </summary>
        string GetEvdanorConfigPath(bool appendslash = false);
        
        string GetEvdanorStylePath(bool appendslash = false);
        string GetEvdanorEmailConfigPath(bool appendslash = false);
        string GetPdfMoverSettingPath(bool appendslash = false);
        string GetEvdanorEmailPath(bool appendslash = false);

        /// <summary>
        /// This sets the root that GetUserStoragePath reports, which also has the
        /// PathType.UserStorage member.
        /// </summary>
        void SetUserStoragePath(string userStoragePath);

        string GetBackupFilesPath(bool appendSlash = false);

        string GetBackupCacheFilesPath(bool appendSlash = false);

        string GetBackupConfigFilesPath(bool appendSlash = false);

        string GetBinaryFilesPath(bool appendSlash = false);

        string GetCacheFilesPath(bool appendSlash = false);

        string GetCrashFilesPath(bool appendSlash = false);

        string GetFourEyesHoldPath(bool appendSlash = false);

        string GetDesktopPath(bool appendSlash = false);
        string GetPublicDesktopPath(bool appendSlash = false);

        string GetLogFilesPath(bool appendSlash = false);

        string GetLogFilesArchivPath(bool appendSlash = false);

        string GetKiModelsPath(bool appendSlash = false);

        string GetKiTrainDataPath(bool appendSlash = false);

        string GetKiPredictPath(bool appendSlash = false);

        string GetKiPredictModelsPath(bool appendSlash = false);

        string GetKiRaServicePath(bool appendSlash = false);

        /// <summary>
        /// PathType has no install member, so this location can only be reached through this
        /// getter.
        /// </summary>
        string GetEvdanorInstallPath(bool appendSlash = false);

        /// <summary>
        /// This getter differs from GetBinaryFilesPath, which maps to PathType.BinaryFiles;
        /// PathType has no member named for this one.
        /// </summary>
        string GetEvdanorBinaryPath(bool appendSlash = false);

        string GetEvdanorDatabasePath(bool appendSlash = false);

        string GetEvdanorTransferPath(bool appendSlash = false);

        string GetEvdanorTransferConfigPath(bool appendSlash = false);
        string GetEvdanorTransferTokenPath(bool appendSlash = false);
        string GetEvdanorTransferCacheFilesPath(bool appendSlash = false);
        string GetEvdanorTransferDatabasePath(bool appendSlash = false);
        string GetEvdanorTransferStructureCachePath(bool appendSlash = false);
        
        string GetEvdanorElevatorPath(bool appendSlash = false);

        string GetTempPath(bool appendSlash = false);
        
        string GetEvdanorTempPath(bool appendSlash = false);

        string GetExportPath(bool appendSlash = false);

        string GetUnitTestPath(bool appendSlash = false);

        string GetUnitTestAusgabePath(bool appendSlash = false);

        /// <summary>
        /// PathType has no member for this location, so GetPath cannot return it.
        /// </summary>
        string GetLogAndConfigTempFilesArchivPath(bool appendSlash = false);

        string GetUserDocumentsPath(bool appendSlash = false);

        string GetDownloadsPath(bool appendSlash = false);

        string GetUpdatePath(bool appendSlash = false);

        /// <summary>
        /// This takes a profile name and a PathType. PathType has two profile-specific members,
        /// EvdanorTransferTokenProfile and EvdanorTransferStructureProfileCache.
        /// </summary>
        string GetProfilePath(string profile, PathType pathType, bool appendSlash = false, bool createPath = false, bool lowerPathName = false);

        string GetBrowserUserDataFolder(bool appendSlash = false);

        /// <summary>
        /// PathType has no scan-source member, so only this getter reaches this location.
        /// </summary>
        string GetScanSourcePath(bool appendSlash = false);
        
        /// <summary>
        /// This matches PathType.UserStartup, and GetCommonStartup below matches
        /// PathType.CommonStartup.
        /// </summary>
        string GetUserStartup(bool appendSlash = false);
        
        string GetCommonStartup(bool appendSlash = false);
        
        string GetWorkflowProcessingWorkflowJobsPath(bool appendSlash = false);
    }
}
