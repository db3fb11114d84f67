/*
 * Wraps file metadata and deletion; Construct returns a wrapper for another file name, so one
 * instance can produce others.
 */
using System;

namespace Evdanor.Models.Interfaces.Wrapper
{
    public interface IFileInfoWrapper
    {
        string FullName { get; }
        bool Exists { get; }
        long Length { get; }
        DateTime CreationTime { get; }
        DateTime LastWriteTime { get; }
        IFileInfoWrapper Construct(string fileName);
        void Delete();
    }
}
