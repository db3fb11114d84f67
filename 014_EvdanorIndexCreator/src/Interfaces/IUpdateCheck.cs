using Evdanor.ApiClient.Models;
using Version = System.Version;
using Evdanor.IndexCreator.Components;

namespace Evdanor.IndexCreator.Interfaces;

/// <summary>
/// Defines the contract for checking a new version of the application and notifying
/// subscribers when an update is found.
/// </summary>
public interface IUpdateCheck
{
    /// <summary>
    /// Gets a value indicating whether a new update is available.
    /// </summary>
    bool UpdateAvailable { get; }

    /// <summary>
    /// Gets version information of the remote application version.
    /// </summary>
    UpdateCheckVersionInfo? VersionInfo { get; }

    /// <summary>
    /// Gets the date and time of the last update check.
    /// </summary>
    DateTime LastUpdateCheck { get; }

    /// <summary>
    /// Checks for an available application update.
    /// </summary>
    /// <param name="currentVersion">The current app version.</param>
    void CheckUpdate(Version currentVersion);

    /// <summary>
    /// Raised when a new update was found.
    /// </summary>
    event EventHandler<UpdateCheckEventArgs>? UpdateSearched;

    /// <summary>
    /// Raises the <see cref="UpdateSearched"/> event when a new update was found.
    /// </summary>
    /// <param name="e">The update check event argument.</param>
    void OnUpdateFound(UpdateCheckEventArgs e);
}
