/*
 * Creates, reads, changes and deletes tasks in the root folder of the Windows Task Scheduler, and
 * copies a registered task into a TaskWrapper. Each public method opens its own TaskService and
 * finds tasks by name, so calls share no state beyond the logger. Creation builds a definition
 * with one daily trigger and one exec action. The update methods replace the first trigger or the
 * first action and register the definition again under the same name.
 */
using Microsoft.Win32.TaskScheduler;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System;
using System.Linq;

namespace Evdanor.Helper.Helpers;

public class TaskSchedulerHelper : ITaskSchedulerHelper
{
    private readonly ILogger _log;

    public TaskSchedulerHelper(ILogger logger)
    {
        // A missing logger stops construction at once, since every method logs on entry.
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    /// <summary>
    /// Registers a fixed task named "Test" that starts notepad with a fixed file argument;
    /// exceptions are not caught here.
    /// </summary>
    public void CreateTask()
    {
        _log.Info("Create()");

        using var ts = new TaskService();

        var td = ts.NewTask();
        td.RegistrationInfo.Description = "Does something";

        // The object initializer runs after the constructor, so DaysInterval ends as 2 and the
        // task fires every second day.
        var dailyTrigger = new DailyTrigger(1) {DaysInterval = 2};
        td.Triggers.Add(dailyTrigger);

        td.Actions.Add(new ExecAction("notepad.exe", "c:\\test.log"));

        ts.RootFolder.RegisterTaskDefinition(@"Test", td);
    }

    /// <summary>
    /// Returns true and a TaskWrapper read back from the registered task; any exception is logged
    /// and gives false with createdTask still null.
    /// </summary>
    public bool TryCreateDailyTask(
        string taskName,
        string execApplication,
        string execArguments,
        string description,
        TaskWrapperRunLevel runLevel,
        DateTime startBoundaryDateTime,
        bool isEnabled,
        out TaskWrapper createdTask)
    {
        _log.Info("TryCreateDailyTask()");

        createdTask = null;

        try
        {
            using var ts = new TaskService();
            var td = ts.NewTask();

            // Only Highest and Lua are mapped; any other value leaves the principal's run level at
            // the library default.
            switch (runLevel)
            {
                case TaskWrapperRunLevel.Highest:
                    td.Principal.RunLevel = TaskRunLevel.Highest;
                    break;
                case TaskWrapperRunLevel.Lua:
                    td.Principal.RunLevel = TaskRunLevel.LUA;
                    break;
            }

            td.RegistrationInfo.Description = description;
            td.Settings.Enabled = isEnabled;

            var dailyTrigger = new DailyTrigger { DaysInterval = 1, StartBoundary = startBoundaryDateTime };
            td.Triggers.Add(dailyTrigger);

            td.Actions.Add(new ExecAction(execApplication, execArguments));

            var task = ts.RootFolder.RegisterTaskDefinition(taskName, td);

            createdTask = new TaskWrapper
            {
                Name = task.Name,
                IsEnabled = task.Enabled,
                StartBoundary = task.Definition.Triggers.First().StartBoundary,
                ExecApplication = execApplication,
                ExecArguments = execArguments
            };
            
            return true;
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return false;
        }
    }

    /// <summary>
    /// Returns null when no task has this name; otherwise copies the name, enabled flag and last
    /// run result, plus the first trigger's start boundary and the first action's path and
    /// arguments when they exist.
    /// </summary>
    public TaskWrapper GetTaskByName(string name)
    {
        _log.Verbose($"GetTaskByName( name: '{name}' )", VerbosityLevel.Helper);

        var task = GetTask(name);

        if (task != null)
        {
            var taskWrapper = new TaskWrapper { Name = task.Name, IsEnabled = task.Enabled };
            taskWrapper.LastExecStatus = task.LastTaskResult;

            var trigger = task.Definition.Triggers.FirstOrDefault();
            if (trigger != null)
            {
                taskWrapper.StartBoundary = trigger.StartBoundary;
            }

            // The first action is cast to ExecAction, so a task whose first action has another
            // type throws here.
            var taskExecAction = (ExecAction)task.Definition.Actions.FirstOrDefault();
            if (taskExecAction != null)
            {
                taskWrapper.ExecApplication = taskExecAction.Path;
                taskWrapper.ExecArguments = taskExecAction.Arguments;
            }

            return taskWrapper;
        }

        return null;
    }

    private Microsoft.Win32.TaskScheduler.Task GetTask(string name)
    {
        using var taskService = new TaskService();
        return taskService.GetTask(name);
    }

    /// <summary>
    /// Does nothing when the task is not found; otherwise RegisterChanges saves the new enabled
    /// flag.
    /// </summary>
    public void UpdateTaskEnabled(string name, bool enabled)
    {
        _log.Verbose($"UpdateTaskEnabled( name: '{name}', enabled: '{enabled}' )", VerbosityLevel.Helper);

        using var taskService = new TaskService();
        var task = taskService.GetTask(name);

        if (task != null)
        {
            task.Enabled = enabled;
            task.RegisterChanges();
        }
    }

    public void UpdateTaskStartBoundary(string name, DateTime dateTime)
    {
        _log.Verbose($"UpdateTaskStartBoundary( name: '{name}', dateTime: '{dateTime}' )", VerbosityLevel.Helper);

        // An unset DateTime (DateTime.MinValue) counts as no value, so the task is left as it is.
        if (dateTime == default)
        {
            _log.Warn("no dateTime set - skipping ...");
            return;
        }

        using var taskService = new TaskService();
        var task = taskService.GetTask(name);

        if (task == null)
        {
            _log.Warn("no task found - skipping ...");
            return;
        }

        // A task with no triggers is not changed; otherwise only the first trigger is replaced by
        // a daily one starting at dateTime.
        if (task.Definition.Triggers.Any())
        {
            task.Definition.Triggers.RemoveAt(0);

            var dailyTrigger = new DailyTrigger { DaysInterval = 1, StartBoundary = dateTime };
            task.Definition.Triggers.Add(dailyTrigger);

            // Registers again under the same name with CreateOrUpdate, the existing principal's
            // user ID, no password and S4U logon.
            taskService.RootFolder.RegisterTaskDefinition(name, task.Definition, TaskCreation.CreateOrUpdate,
                task.Definition.Principal.UserId, null, TaskLogonType.S4U);

            task.RegisterChanges();
        }
    }

    /// <summary>
    /// Replaces the first action, or adds one when the task has none, then registers the changed
    /// definition under the same name.
    /// </summary>
    public void UpdateTaskAction(string name, string execApplication, string execArguments)
    {
        _log.Verbose(
            $"UpdateTaskAction( name: '{name}', execApplication: '{execApplication}', execArguments: '{execArguments}' )", VerbosityLevel.Helper);

        var task = GetTask(name);

        if (task == null)
        {
            _log.Warn("no task found - skipping ...");
            return;
        }

        if (task.Definition.Actions.Any())
        {
            task.Definition.Actions.RemoveAt(0);
        }

        task.Definition.Actions.Add(new ExecAction(execApplication, execArguments));

        using var taskService = new TaskService();
        taskService.RootFolder.RegisterTaskDefinition(name, task.Definition);
    }

    public void DeleteTask(string name)
    {
        _log.Info($"DeleteTask( name: '{name}' )");

        try
        {
            using var taskService = new TaskService();
            // The true argument makes a missing task throw, and the catch only logs it.
            taskService.RootFolder.DeleteTask(name, true);
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
    }
}
