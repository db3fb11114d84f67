/*
 * Checks and prepares a log viewer installed in a fixed program folder. It can test whether the
 * viewer's executable exists, grant folder permissions through icacls, and keep the viewer's
 * folders XML file at the expected content. Each method logs its call, catches exceptions and
 * reports success as a bool. Setting rights needs the current user to be an administrator.
 * Updating the XML needs the file to exist already, since a missing file is reported as an error
 * rather than created.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;
using System;
using System.IO;


namespace Evdanor.Helper.Helpers
{
    public class YalvHelper : IYalvHelper
    {
        private readonly ILogger _log;
        private readonly IDirectoryWrapper _directoryWrapper;
        private readonly IFileWrapper _fileWrapper;
        private readonly IFileInfoWrapper _fileInfoWrapper;
        private readonly IHashHelper _hashHelper;
        private readonly IProcessUtil2 _processUtil2;
        private readonly IWindowsIdentityHelper _windowsIdentityHelper;

        private const string YALV_PATH = @"C:\Program Files (x86)\YALV";
        private const string YALV_EXE = "YALV.exe";
        private const string YALV_FOLDERS_XML_FILE_NAME = "YALVFolders.xml";
        /// <summary>
        /// Expected SHA-256 of the folders file, as uppercase hex; it is compared with the computed
        /// hash after that hash is uppercased.
        /// </summary>
        private const string YALV_FOLDERS_XML_FILE_SHA256_HASH = "14C6F703D297FEFDE12DCA2724BC399262D89EC7A87A65E9E54592188BF1681D";
        /// <summary>
        /// Expected byte length of the folders file; a different length alone triggers a rewrite.
        /// </summary>
        private const int    YALV_FOLDERS_XML_FILE_SIZE = 182;
        /// <summary>
        /// Content written when the file does not match the expected size or hash.
        /// </summary>
        private const string YALV_FOLDERS_XML_CONTENT = @"<folder name=""LogFiles"" path=""C:\ProgramData\Fabrikam Corp\Evdanor.LogFiles"" />
<folder name=""LogFiles.Archiv"" path=""C:\ProgramData\Fabrikam Corp\Evdanor.LogFiles\Archiv"" />
";

        /// <summary>
        /// Builds default implementations of every collaborator; the process helper is shared with
        /// the identity helper.
        /// </summary>
        public YalvHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _directoryWrapper = new DirectoryWrapper();
            _fileWrapper = new FileWrapper();
            _fileInfoWrapper = new FileInfoWrapper();
            _hashHelper = new HashHelper(_log);
            _processUtil2 = new ProcessUtil2(_log);
            _windowsIdentityHelper = new WindowsIdentityHelper(_log, _processUtil2);
        }

        /// <summary>
        /// Takes every collaborator from the caller; each one must be non-null.
        /// </summary>
        public YalvHelper(ILogger logger, IDirectoryWrapper directoryWrapper, IFileWrapper fileWrapper, IFileInfoWrapper fileInfoWrapper, IHashHelper hashHelper, IProcessUtil2 processUtil2, IWindowsIdentityHelper windowsIdentityHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _directoryWrapper = directoryWrapper ?? throw new Exception("IDirectoryWrapper not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            _fileInfoWrapper = fileInfoWrapper ?? throw new Exception("IFileInfoWrapper not initialized!");
            _hashHelper = hashHelper ?? throw new Exception("IHashHelper not initialized!");
            _processUtil2 = processUtil2 ?? throw new Exception("IProcessUtil2 not initialized!");
            _windowsIdentityHelper = windowsIdentityHelper ?? throw new Exception("IWindowsIdentityHelper not initialized!");
        }

        /// <summary>
        /// An exception during the check is logged and reported as not installed.
        /// </summary>
        public bool IsYalvInstalled()
        {
            _log.Info("IsYalvInstalled()");

            var result = false;

            try
            {
                result = _fileWrapper.Exists(Path.Combine(YALV_PATH, YALV_EXE));
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
            _log.Result(result, "YALV installed");
            return result;
        }

        public bool TrySetYalvRights()
        {
            _log.Info("TrySetYalvRights()");

            try
            {
                // icacls needs administrator rights to change the folder's permissions, so
                // non-admins stop here with false.
                if (!_windowsIdentityHelper.IsUserAdministrator())
                {
                    _log.Warn("can not set rights - not admin");
                    return false;
                }

                // grant FULL permission on the YALV folder for all users: 
                // as YALV runs in the context of the logged in user
                string grantUser = @"Benutzer";

                // The folder path is quoted because it contains spaces. :F grants full access, and
                // /T applies it to every file and subfolder below.
                var argument = $@"""{YALV_PATH}"" /grant {grantUser}:F /T";

                // Success means the process returned exit code 0.
                var result = _processUtil2.RunProcess("icacls", argument, true, out _, false) == 0;
                return result;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }

        public bool TryUpdateYalvFoldersXml()
        {
            _log.Info("TryUpdateYalvFoldersXml()");

            try
            {
                var file = Path.Combine(YALV_PATH, YALV_FOLDERS_XML_FILE_NAME);
                if (_fileWrapper.Exists(file))
                {
                    var fileInfo = _fileInfoWrapper.Construct(file);
                    var fileSize = fileInfo.Length;
                    // Both size and hash are computed before the comparison, and a mismatch in
                    // either causes a rewrite.
                    var fileHash = _hashHelper.Sha256File(file);

                    // Uppercasing the computed hash makes the comparison independent of the hex
                    // case the hash helper returns.
                    if (fileSize != YALV_FOLDERS_XML_FILE_SIZE || fileHash.ToUpper() != YALV_FOLDERS_XML_FILE_SHA256_HASH)
                    {
                        // update file
                        _fileWrapper.WriteAllText(file, YALV_FOLDERS_XML_CONTENT);
                    }
                    else
                    {
                        _log.Verbose("YALV folders xml is up to date");
                    }
                    // Returns true whether the file was rewritten or already matched.
                    return true;
                }
                else
                {
                    _log.Error($"YALV folders xml ('{file}') does not exist");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }
    }
}
