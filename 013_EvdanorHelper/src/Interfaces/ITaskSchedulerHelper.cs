/*
 * Contract for creating, finding, deleting and updating scheduled tasks by name, with each task
 * represented as a TaskWrapper.
 */
using Evdanor.Helper.Helpers;

namespace Evdanor.Helper.Interfaces
{
    public interface ITaskSchedulerHelper
    {
        void CreateTask();
        /// <summary>
        /// The Try form returns whether creation succeeded and hands back the task, which may be
        /// null.
        /// </summary>
        bool TryCreateDailyTask(string taskName, string execApplication, string? execArguments, string description, TaskWrapperRunLevel runLevel,
            DateTime startBoundaryDateTime, bool isEnabled, out TaskWrapper? createdTask);
        TaskWrapper? GetTaskByName(string name);

        void DeleteTask(string name);
        void UpdateTaskEnabled(string name, bool enabled);
        void UpdateTaskStartBoundary(string name, DateTime dateTime);
        void UpdateTaskAction(string name, string execApplication, string execArguments);
    }
}
