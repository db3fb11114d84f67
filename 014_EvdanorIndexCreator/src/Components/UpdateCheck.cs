/*
 * Asks the support-versions service whether a newer IndexCreator release exists, then records the
 * result and the time of the check and notifies subscribers through UpdateSearched. CheckUpdate is
 * the entry point, and the event fires after every check, whether or not an update was found.
 */
#region

using System;
using Evdanor.ApiClient.Interfaces;
using Evdanor.ApiClient.Models;
using Version = System.Version;
using Evdanor.Helper.Interfaces;
using Evdanor.IndexCreator.Interfaces;
using Evdanor.Logging.Interfaces;

#endregion

namespace Evdanor.IndexCreator.Components;

public class UpdateCheck : IUpdateCheck
{
    private readonly ILogger _log;
    private readonly IEvdanorSupportVersions _evdanorSupportVersions;
    private readonly IJsonHelper _jsonHelper;

    private const string APP_NAME = "IndexCreator";

    public bool UpdateAvailable { get; private set; }
    public UpdateCheckVersionInfo? VersionInfo { get; private set; }
    public DateTime LastUpdateCheck { get; private set; }

    public UpdateCheck(ILogger logger, IEvdanorSupportVersions evdanorSupportVersions, IJsonHelper jsonHelper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _evdanorSupportVersions = evdanorSupportVersions ?? throw new Exception("IEvdanorSupportVersions not initialized!");
        _jsonHelper = jsonHelper ?? throw new Exception("IJsonHelper not initialized!");
    }

    /// <summary>
    /// UpdateAvailable and VersionInfo are written only when an update is found. Once true, they
    /// stay true for this instance even if a later check finds nothing. The event args carry only
    /// this call's result.
    /// </summary>
    public void CheckUpdate(Version currentVersion)
    {
        _log.Info("CheckUpdate()");

        var update = _evdanorSupportVersions.IsNewVersionAvailable(
            currentVersion,
            APP_NAME,
            out var versionInfo);

        if (update)
        {
            UpdateAvailable = true;
            VersionInfo = versionInfo;
        }

        LastUpdateCheck = DateTime.Now;

        OnUpdateFound(new UpdateCheckEventArgs { UpdateAvailable = update });
        
        // This logs the property, which may still be true from an earlier check even when this
        // call found no update.
        _log.Debug("update available: " + UpdateAvailable);
    }

    public event EventHandler<UpdateCheckEventArgs>? UpdateSearched;

    public void OnUpdateFound(UpdateCheckEventArgs e)
    {
        // The sender is this instance; App raises its own UpdateSearched with the App type object.
        UpdateSearched?.Invoke(this, e);
    }
}

public class UpdateCheckEventArgs : EventArgs
{
    public bool UpdateAvailable { get; set; }
}
