/*
 * Forwards each IFileWrapper call unchanged to the System.IO.File method of the same name, so
 * paths, results and exceptions behave exactly as with File itself.
 */
using System;
using System.IO;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Wrapper
{
    /// <summary>
    /// IFileWrapper over System.IO.File.
    /// </summary>
    public class FileWrapper : IFileWrapper
    {
        public bool Exists(string path) => File.Exists(path);
        public void Delete(string path) => File.Delete(path);
        /// <summary>
        /// The two-argument File.Copy throws IOException when the destination already exists and
        /// does not overwrite it.
        /// </summary>
        public void Copy(string sourceFileName, string destFileName) => File.Copy(sourceFileName, destFileName);
        public void Move(string sourceFileName, string destFileName) => File.Move(sourceFileName, destFileName);
        /// <summary>
        /// File.Create returns an open FileStream that the caller must dispose; until then the file
        /// stays locked.
        /// </summary>
        public FileStream Create(string path) => File.Create(path);
        public string ReadAllText(string path) => File.ReadAllText(path);
        public string[] ReadAllLines(string path) => File.ReadAllLines(path);
        /// <summary>
        /// WriteAllText and WriteAllBytes replace any existing file content completely.
        /// </summary>
        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
        public void WriteAllBytes(string path, byte[] bytes) => File.WriteAllBytes(path, bytes);
        public void SetCreationTime(string path, DateTime creationTime) => File.SetCreationTime(path, creationTime);
        public void SetLastAccessTime(string path, DateTime lastAccessTime) => File.SetLastAccessTime(path, lastAccessTime);
        public void SetLastWriteTime(string path, DateTime lastWriteTime) => File.SetLastWriteTime(path, lastWriteTime);
    }
}
