using System.IO;

namespace Evdanor.Models.Interfaces.Wrapper
{
    /// <summary>
    /// Wraps the static System.IO.Directory calls so they can be replaced.
    /// </summary>
    public interface IDirectoryWrapper
    {
        bool Exists(string path);
        DirectoryInfo CreateDirectory(string path);
        void Delete(string path);
        void Delete(string path, bool recursive);
        void Move(string sourceDirName, string destDirName);
    }
}
