namespace Evdanor.Models.Enums.Helper
{
    /// <summary>
    /// State of a Windows service. Apart from NotInstalled the names and values are those of
    /// ServiceControllerStatus, which is converted to this enum by name.
    /// </summary>
    public enum WindowsServiceState
    {
        NotInstalled = 0,
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }
}
