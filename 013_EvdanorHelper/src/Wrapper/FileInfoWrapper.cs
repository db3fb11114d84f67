/*
 * Wraps a FileInfo behind an interface. Construct must be called first to bind a path, and it
 * returns the same instance, so one wrapper tracks one file at a time.
 */
using System;
using Evdanor.Models.Interfaces.Wrapper;
using System.IO;

namespace Evdanor.Helper.Wrapper
{
    public class FileInfoWrapper : IFileInfoWrapper
    {
        private FileInfo _fileInfo;

        public string FullName
        {
            get { return _fileInfo.FullName; }
        }
        public bool Exists { get { return _fileInfo.Exists; } }
        public long Length { get { return _fileInfo.Length; } }
        public DateTime CreationTime { get { return _fileInfo.CreationTime; } }
        public DateTime LastWriteTime { get { return _fileInfo.LastWriteTime; } }

        /// <summary>
        /// Replaces any earlier FileInfo, so a second call moves the wrapper to another path.
        /// Before the first call, every property and Delete throw NullReferenceException. FileInfo
        /// caches its data on first access, so later reads may not reflect changes to the file.
        /// </summary>
        public IFileInfoWrapper Construct(string fileName)
        {
            _fileInfo = new FileInfo(fileName);
            return this;
        }

        public void Delete()
        {
            _fileInfo.Delete();
        }

    }
}
