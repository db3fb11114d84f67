/*
 * Defines three enums for configuration: kinds of config node, the named storage locations that
 * IStoragePath resolves, and the add, remove or replace kinds of list change. None of the members
 * has an explicit value, so each gets the next integer from zero in declaration order. Inserting
 * or reordering a member therefore renumbers every member after it, which changes the meaning of
 * any value stored or sent as a number.
 */
using System.Diagnostics.CodeAnalysis;

namespace Evdanor.Config.Configuration
{
    public enum ConfigNodeType
    {
        User,
        Workflow,
        Setting,
        Other
    }

    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public enum PathType
    {
       ApplicationData,
       AppData,
       UserStorage,
       BackupFiles,
       BackupCacheFiles,
       BackupConfigFiles,
       BinaryFiles,
       BrowserUserDataFolder,
       CacheFiles,
       CrashFiles,
       FourEyesHold,
       Desktop,
       PublicDesktop,
       LogFiles,
       LogFilesArchiv,
       KiModels,
       KiTrainData,
       KiPredict,
       KiPredictModels,
       KiRaService,
       UnitTest,
       UnitTestAusgabe,
       Export,
       Downloads,
       Update,
       UserDocuments,
       EvdanorAutostart,
       EvdanorConfig,
       EvdanorDatabase,
       EvdanorElevatorPath,
       EvdanorStyle,
       EvdanorTemp,
       EvdanorTransfer,
       EvdanorTransferConfig,
       EvdanorTransferCacheFiles,
       EvdanorTransferDatabase,
       EvdanorTransferStructureCache,
       EvdanorTransferToken,
       AgendaTransferToken,
       PersonnelTransferToken,
       MicrosoftToken,
       Temp,
       EvdanorTransferTokenProfile,
       EvdanorTransferStructureProfileCache,
       WebView2UserDataFolder,
       UserStartup,
       CommonStartup,
       WorkflowProcessingWorkflowJobs,
       LocalApplicationData,
       Log,
       SecureBootCheckerEXE
    }

    public enum ModifyType
    {
        Add,
        Remove,
        Replace
    }
}
