/*
 * Forwards each IDirectoryWrapper call unchanged to the System.IO.Directory method of the same
 * name, so its results and exceptions are those of Directory.
 */
using System.IO;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Wrapper
{
    /// <summary>
    /// IDirectoryWrapper over System.IO.Directory.
    /// </summary>
    public class DirectoryWrapper : IDirectoryWrapper
    {
        public bool Exists(string path) => Directory.Exists(path);
        public DirectoryInfo CreateDirectory(string path) => Directory.CreateDirectory(path);
        /// <summary>
        /// Directory.Delete without the recursive flag throws IOException when the directory is not
        /// empty.
        /// </summary>
        public void Delete(string path) => Directory.Delete(path);
        public void Delete(string path, bool recursive) => Directory.Delete(path, recursive);
        public void Move(string sourceDirName, string destDirName) => Directory.Move(sourceDirName, destDirName);
    }
}
