namespace Evdanor.Helper.Helpers;

/// <summary>
/// Run level of a scheduled task created through TaskSchedulerHelper (TaskRunLevel.LUA or Highest).
/// </summary>
public enum TaskWrapperRunLevel
{
    Lua,
    Highest
}
