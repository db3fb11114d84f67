// Stand-in for the COM types of Vanara.PInvoke.WUApi (Windows Update Agent API, wuapi.dll), which no registry here serves.
// Holds only the members 002_EvdanorHelperWindows (WindowsUpdateClient) calls. The COM classes cannot be created
// here: their constructors throw PlatformNotSupportedException. Enum values are those of wuapi.h.

namespace Vanara.PInvoke
{
  public static class WUApi
  {
    /// <summary>Stand-in: ServerSelection of wuapi.h.</summary>
    public enum ServerSelection
    {
      ssOthers = 3
    }

    /// <summary>Stand-in: OperationResultCode of wuapi.h.</summary>
    public enum OperationResultCode
    {
      orcSucceeded = 2,
      orcSucceededWithErrors = 3,
      orcFailed = 4
    }

    /// <summary>Stand-in: UpdateType of wuapi.h (only logged by the callers).</summary>
    public enum UpdateType
    {
    }

    /// <summary>Stand-in: InstallationRebootBehavior of wuapi.h (only logged by the callers).</summary>
    public enum InstallationRebootBehavior
    {
    }

    /// <summary>Stand-in: IUpdateCollection.</summary>
    public interface IUpdateCollection
    {
      int Count { get; }

      IUpdate this[int index] { get; }
    }

    /// <summary>Stand-in: IUpdate.</summary>
    public interface IUpdate
    {
      string Title { get; }

      UpdateType Type { get; }

      bool IsMandatory { get; }

      bool IsDownloaded { get; }

      decimal MaxDownloadSize { get; }

      IInstallationBehavior InstallationBehavior { get; }
    }

    /// <summary>Stand-in: IInstallationBehavior.</summary>
    public interface IInstallationBehavior
    {
      InstallationRebootBehavior RebootBehavior { get; }

      bool RequiresNetworkConnectivity { get; }
    }

    /// <summary>Stand-in: IUpdateInstaller4 (with the members of IUpdateInstaller..3 the callers use).</summary>
    public interface IUpdateInstaller4
    {
      bool AllowSourcePrompts { get; set; }

      bool AttemptCloseAppsIfNecessary { get; set; }

      bool ForceQuiet { get; set; }

      IUpdateCollection Updates { get; set; }

      IInstallationResult Install();

      void Commit(uint dwFlags);
    }

    /// <summary>Stand-in: IInstallationResult.</summary>
    public interface IInstallationResult
    {
      OperationResultCode ResultCode { get; }

      bool RebootRequired { get; }

      IUpdateInstallationResult GetUpdateResult(int updateIndex);
    }

    /// <summary>Stand-in: IUpdateInstallationResult.</summary>
    public interface IUpdateInstallationResult
    {
      OperationResultCode ResultCode { get; }

      int HResult { get; }
    }

    /// <summary>Stand-in: the UpdateInstaller COM class; it cannot be created here.</summary>
    public class UpdateInstallerClass
    {
      public UpdateInstallerClass()
      {
        throw new PlatformNotSupportedException("Vanara.PInvoke.WUApi stand-in: the UpdateInstaller COM class is not available.");
      }
    }

    /// <summary>Stand-in: the WindowsUpdateAgentInfo COM class; it cannot be created here.</summary>
    public class WindowsUpdateAgentInfoClass
    {
      public WindowsUpdateAgentInfoClass()
      {
        throw new PlatformNotSupportedException("Vanara.PInvoke.WUApi stand-in: the WindowsUpdateAgentInfo COM class is not available.");
      }
    }
  }
}
