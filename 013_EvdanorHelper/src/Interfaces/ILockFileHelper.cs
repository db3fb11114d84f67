namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Lock files in LockFilePath, named after the application (or "lockfile.lock").
    /// </summary>
    public interface ILockFileHelper
    {
        string? LockFilePath { get; set; }
        bool LockFileExists(string? applicationName = null);
        bool CreateLockFile(string? applicationName = null);
        bool DeleteLockFile(string? applicationName = null);
    }
}
