/*
 * Holds a scheduled task's name, enabled flag, exec action, last run result and start boundary for
 * callers of TaskSchedulerHelper; ToString prints every field except LastExecStatus.
 */
using System;

namespace Evdanor.Helper.Helpers;

public class TaskWrapper
{
    public string Name { get; set; }
    public bool IsEnabled { get; set; }
    public string ExecApplication { get; set; }
    public string ExecArguments { get; set; }
    public int LastExecStatus { get; set; }
    public DateTime StartBoundary { get; set; }

    public override string ToString()
    {
        return $"TaskWrapper - Name: '{Name}', IsEnabled: '{IsEnabled}', ExecApplication: '{ExecApplication}', ExecArguments: '{ExecArguments}', StartBoundary: '{StartBoundary}'";
    }
}
