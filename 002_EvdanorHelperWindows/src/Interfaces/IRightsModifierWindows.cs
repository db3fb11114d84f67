/*
 * Contract for checking and repairing file system access rights on single files, directories and
 * whole folder trees, and for reading the rights and the current user. The check and fix methods
 * report success as a boolean; the folder-structure check also hands back the offending paths
 * through an out list. Progress is reported through an event carrying ProgressEventArgs.
 */
using Evdanor.Helper.Windows.Helpers;
using System;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IRightsModifierWindows
    {
        event EventHandler<ProgressEventArgs> Progress;

        /// <summary>
        /// The account and rights arguments default to null, so a caller may omit them and leave
        /// both choices to the implementation.
        /// </summary>
        bool TryCheckFileRights(string fileName, string expectedAccount = null, List<FileSystemRights> expectedRights = null);
        bool TryCheckDirectoryRights(string dirName, string expectedAccount = null, List<FileSystemRights> expectedRights = null);
        bool TryCheckFolderStructureRights(string dirName, out List<string> badRightsPaths, string expectedAccount = null, List<FileSystemRights> expectedRights = null);
        bool TryFixFileRights(string fileName, string userAccount = null, List<FileSystemRights> rightsList = null);
        bool TryFixFilesRights(List<string> fileNames, string userAccount = null, List<FileSystemRights> rightsList = null);
        bool TryFixDirectoryRights(string dirName, string userAccount = null, List<FileSystemRights> rightsList = null);
        bool TryFixDirectoriesRights(List<string> dirNames, string userAccount = null, List<FileSystemRights> rightsList = null);
        bool TryFixFolderStructureRights(List<string> pathNames, string userAccount = null, List<FileSystemRights> rightsList = null);
        List<WindowsRights> GetFileRights(string fileName);
        List<WindowsRights> GetDirectoryRights(string dirName);
        WindowsUser GetCurrentUser();
    }
}
