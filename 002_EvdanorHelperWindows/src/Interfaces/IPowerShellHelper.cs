/*
 * Contract for running PowerShell scripts and commands, normally or elevated, with success flags
 * or an exit code returned and captured output lines handed back through out parameters.
 */
using Evdanor.Helper.Windows.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IPowerShellHelper
    {
        PowerShellWindowStyle PowerShellWindowStyle { get; set; }
        bool RunScript(string psCommand, out List<string> output);
        bool RunCommand(string psCommand, Dictionary<string, string> psParameters, out List<string> output);
        /// <summary>
        /// T must be a reference type with a parameterless constructor, as the class and new()
        /// constraints require.
        /// </summary>
        bool RunCommandToJson<T>(string psCommand, Dictionary<string, string> psParameters, out T output) where T : class, new();
        bool RunElevated(string script, out List<string> output, out List<string> errors);
        int RunElevatedShell(string script, string tempFolder, out List<string> output);
        Task<(bool isSuccess, List<string> errors)> RunElevatedAsync(string script);
    }
}
