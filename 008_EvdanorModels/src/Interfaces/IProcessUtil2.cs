/*
 * Defines helpers that start external programs with arguments, optionally elevated or minimized,
 * and capture their output or an int result, plus a check of whether a named program is running.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Evdanor.Models.Models.Process;

namespace Evdanor.Models.Interfaces
{
    public interface IProcessUtil2
    {
        /// <summary>
        /// RunProcessAsync has no output parameter, so in this interface its output can only come
        /// through this event.
        /// </summary>
        event EventHandler<ProcessOutputEventArgs> ProcessOutput;

        int RunProcess(string program, string arguments, bool runAsAdmin, out string output, bool showWindowMinimized = false);

        Task<int> RunProcessAsync(string program, string arguments, bool runAsAdmin, bool showWindowMinimized = false);

        int RunProcess(string program, string arguments, out List<string> output);

        /// <summary>
        /// Unlike the other overloads, this one returns no result.
        /// </summary>
        void RunProcess(string program, string arguments, bool useShell, bool createNoWindow);

        int RunProcessAsAdmin(string program, string arguments, bool showWindowMinimized = false);

        bool IsProcessRunning(string programName);
    }
}
