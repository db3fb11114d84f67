namespace Evdanor.ApiClient;

/// <summary>
/// Api Environment selection
/// </summary>
public enum ApiEnvironment
{
    /// <summary>
    /// Local, Stage and Live appear to pair with the UpdateUrlLocalDebug, UpdateUrlDebug and
    /// UpdateUrl settings.
    /// </summary>
    Local,
    Stage,
    Live
}
