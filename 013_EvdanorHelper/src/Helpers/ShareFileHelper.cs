/*
 * Locates the ShareFile Drive Mapper executable under the Program Files folder and reports whether
 * it exists.
 */
using System.IO;
using Evdanor.Helper.Interfaces;

namespace Evdanor.Helper.Helpers
{
    public class ShareFileHelper : IShareFileHelper
    {
        private readonly string _shareFileExe;

        public bool CheckShareFileExists()
        {
            return File.Exists(_shareFileExe);
        }

        public ShareFileHelper()
        {
            // The path is fixed at construction; in a 32-bit process on 64-bit Windows,
            // ProgramFiles resolves to the x86 folder.
            _shareFileExe = $@"{Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles)}{Path.DirectorySeparatorChar}Citrix{Path.DirectorySeparatorChar}ShareFile{Path.DirectorySeparatorChar}DriveMapper{Path.DirectorySeparatorChar}ShareFileDriveMapper.exe";
        }
    }
}
