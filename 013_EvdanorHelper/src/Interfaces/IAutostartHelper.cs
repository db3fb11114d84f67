using System;

namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Start-up shortcuts in the per-user or all-users Startup folder.
    /// </summary>
    public interface IAutostartHelper
    {
        bool AddProgramToAutostart(string linkFile, Environment.SpecialFolder specialFolder);
        bool CheckProgramExistsInAutostart(string programName, Environment.SpecialFolder specialFolder, out string linkFile);
        bool RemoveProgramFromAutostart(string program);
    }
}
