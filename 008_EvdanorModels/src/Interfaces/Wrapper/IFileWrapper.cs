/*
 * Lists the System.IO.File operations that code can call through this interface, so a test double
 * can stand in for the real file system.
 */
using System;
using System.IO;

namespace Evdanor.Models.Interfaces.Wrapper
{
    /// <summary>
    /// Wraps the static System.IO.File calls so they can be replaced.
    /// </summary>
    public interface IFileWrapper
    {
        bool Exists(string path);
        void Delete(string path);
        void Copy(string sourceFileName, string destFileName);
        void Move(string sourceFileName, string destFileName);
        /// <summary>
        /// Like File.Create, this returns an open stream that the caller must dispose.
        /// </summary>
        FileStream Create(string path);
        string ReadAllText(string path);
        string[] ReadAllLines(string path);
        void WriteAllText(string path, string contents);
        void WriteAllBytes(string path, byte[] bytes);
        void SetCreationTime(string path, DateTime creationTime);
        void SetLastAccessTime(string path, DateTime lastAccessTime);
        void SetLastWriteTime(string path, DateTime lastWriteTime);
    }
}
