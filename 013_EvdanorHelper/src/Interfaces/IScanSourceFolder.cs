/*
 * Resolves the scan input folder, optionally a subfolder, and deletes pattern-matched files there.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IScanSourceFolder
    {
        public string GetSourceFolderForScanInput(string? subFolder = null);
        public void CleanUpScanInputFolder(string deleteFilePattern);
    }
}
