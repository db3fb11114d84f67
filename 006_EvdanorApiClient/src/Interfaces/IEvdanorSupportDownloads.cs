using Evdanor.Models.Models.Api;
using Evdanor.Models.Models.Ki;

namespace Evdanor.ApiClient.Interfaces;

public interface IEvdanorSupportDownloads
{
     /// <summary>
     /// Tries to download the json file via webrequest
     /// </summary>
     bool TryDownloadAndParseJson();

     /// <summary>
     /// Returns null when the download or the parse fails, as do the other TryDownload methods.
     /// </summary>
     OsirisSetup? TryDownloadAndParseKiOsirisJson();

     RaSetup? TryDownloadAndParseKiRaJson();

     /// <summary>
     /// Gets the dependency info list
     /// </summary>
     List<DependencyInfo> GetAvailableDownloads();

     /// <summary>
     /// Gets the info for the selected package
     /// </summary>
     DependencyInfo? GetAvailableDownload(Packages package);

     /// <summary>
     /// Gets the info for the selected package
     /// </summary>
     bool TryGetAvailableDownload(Packages package, out DependencyInfo? dependencyInfo);
}
