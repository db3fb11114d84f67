/*
 * Copies a folder or a file, each reporting its outcome as a bool.
 */
namespace Evdanor.Models.Interfaces.Wrapper
{
    public interface IFileSystemHelper
    {
        bool TryCopyFolder(string srcPath, string trgPath);
        bool TryCopyFile(string srcFile, string trgFile);
    }
}
