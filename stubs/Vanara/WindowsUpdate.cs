// Stand-in for the wrapper classes of Vanara.WindowsUpdate (Windows Update Agent), which no registry here serves.
// Holds only the members 002_EvdanorHelperWindows (WindowsUpdateClient, IWindowsUpdateClient) calls.
// The Windows Update Agent is a Windows COM service: every object that would talk to it throws
// PlatformNotSupportedException when it is created or called, and no update is ever found or made up.

using Vanara.PInvoke;

namespace Vanara.WindowsUpdate
{
  /// <summary>Stand-in: searches for updates through the Windows Update Agent.</summary>
  public class UpdateSearcher
  {
    public UpdateSearcher()
    {
      throw WuaStandIn.NotAvailable();
    }

    public WUApi.ServerSelection ServerSelection { get; set; }

    public string ServiceID { get; set; }

    public SearchResult Search(string criteria)
    {
      throw WuaStandIn.NotAvailable();
    }
  }

  /// <summary>Stand-in: the result of a search.</summary>
  public class SearchResult
  {
    internal SearchResult()
    {
    }

    public UpdateCollection Updates { get; } = new UpdateCollection();
  }

  /// <summary>Stand-in: downloads updates through the Windows Update Agent.</summary>
  public class UpdateDownloader
  {
    public UpdateDownloader()
    {
      throw WuaStandIn.NotAvailable();
    }

    public string ClientApplicationID { get; set; }

    public IEnumerable<Update> Updates { get; set; }

    public DownloadResult Download()
    {
      throw WuaStandIn.NotAvailable();
    }
  }

  /// <summary>Stand-in: the result of a download.</summary>
  public class DownloadResult
  {
    internal DownloadResult()
    {
    }

    public WUApi.OperationResultCode ResultCode { get; }

    public int HResult { get; }

    public UpdateDownloadResult GetUpdateResult(int updateIndex)
    {
      throw WuaStandIn.NotAvailable();
    }
  }

  /// <summary>Stand-in: the download result of one update.</summary>
  public class UpdateDownloadResult
  {
    internal UpdateDownloadResult()
    {
    }

    public WUApi.OperationResultCode ResultCode { get; }

    public int HResult { get; }
  }

  /// <summary>Stand-in: an ordered list of updates. Only the Windows Update Agent fills it with updates.</summary>
  public class UpdateCollection : IEnumerable<Update>
  {
    private readonly List<Update> _updates = new List<Update>();

    public int Count => _updates.Count;

    /// <summary>Stand-in: the agent's COM collection (IUpdateCollection) does not exist here, so this throws.</summary>
    public WUApi.IUpdateCollection Interface => throw WuaStandIn.NotAvailable();

    public void Add(Update update) => _updates.Add(update);

    public IEnumerator<Update> GetEnumerator() => _updates.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
  }

  /// <summary>Stand-in: an update found by a search (only a search creates one).</summary>
  public class Update
  {
    internal Update()
    {
    }

    public string Title { get; }

    public bool IsDownloaded { get; }

    public bool IsMandatory { get; }

    public decimal MaxDownloadSize { get; }

    public IEnumerable<Category> Categories { get; }

    public IEnumerable<string> KBArticleIDs { get; }

    public bool EulaAccepted { get; }

    public bool? RebootRequired { get; }

    public void AcceptEula()
    {
      throw WuaStandIn.NotAvailable();
    }
  }

  /// <summary>Stand-in: a category of an update.</summary>
  public class Category
  {
    internal Category()
    {
    }

    public string Name { get; }
  }

  /// <summary>Stand-in: the version information of the Windows Update Agent.</summary>
  public class WindowsUpdateAgentInfo
  {
    public WindowsUpdateAgentInfo()
    {
      throw WuaStandIn.NotAvailable();
    }

    public Version ApiVersion { get; }

    public Version ProductVersion { get; }
  }

  internal static class WuaStandIn
  {
    internal static PlatformNotSupportedException NotAvailable() =>
      new PlatformNotSupportedException("Vanara.WindowsUpdate stand-in: the Windows Update Agent is not available.");
  }
}
