/*
 * Manages program shortcuts in the all-users and per-user Windows startup folders through an
 * injected file wrapper. The two AddProgramToAutostart overloads and CheckProgramExistsInAutostart
 * accept only the CommonStartup or Startup special folder, and they resolve that folder's path at
 * call time. RemoveProgramFromAutostart searches both folders itself. The add methods log failures
 * and then rethrow them, while the check and remove methods let file-wrapper exceptions pass to
 * the caller without logging.
 */
using System.Collections.Generic;
using System.IO;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Helpers;

public class AutostartHelper : IAutostartHelper
{
    /// <summary>
    /// Both dependencies are required, and a null argument throws a plain System.Exception rather
    /// than ArgumentNullException.
    /// </summary>
    public AutostartHelper(ILogger logger, IFileWrapper fileWrapper)
    {
        _log = logger ?? throw new System.Exception("ILogger not initialized!");
        _fileWrapper = fileWrapper ?? throw new System.Exception("IFileWrapper not initialized!");
    }
    #region IAutostartHelper

    /// <summary>
    /// Returns whether "&lt;startup folder&gt;\&lt;programName&gt;.lnk" already exists. For
    /// example, programName "Tool" with Startup resolves to the user's Startup path plus
    /// "\Tool.lnk". Any folder other than CommonStartup or Startup throws
    /// ArgumentOutOfRangeException before the file system is touched.
    /// </summary>
    public bool AddProgramToAutostart(string programName, System.Environment.SpecialFolder specialFolder,
        string linkTarget, string linkWorkingDirectory, string linkDescription, string linkHotKey,
        string linkIconLocation = null)
    {
        if (specialFolder != System.Environment.SpecialFolder.CommonStartup &&
            specialFolder != System.Environment.SpecialFolder.Startup)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        var inStartupFolder = false;
        try
        {
            var linkFile = $"{System.Environment.GetFolderPath(specialFolder)}{Path.DirectorySeparatorChar}{programName}.lnk";
            if (_fileWrapper.Exists(linkFile))
            {
                inStartupFolder = true;
            }
        }
        catch (System.Exception e)
        {
            _log.Exception(e);
            throw;
        }

        return inStartupFolder;
    }

    /// <summary>
    /// Copies linkFile into the chosen startup folder under its own file name, so "C:\x\Tool.lnk"
    /// becomes "&lt;startup&gt;\Tool.lnk". Copy errors are logged and rethrown to the caller.
    /// </summary>
    public bool AddProgramToAutostart(string linkFile, System.Environment.SpecialFolder specialFolder)
    {
        if (specialFolder != System.Environment.SpecialFolder.CommonStartup &&
            specialFolder != System.Environment.SpecialFolder.Startup)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        var succeeded = false;
        try
        {
            var destination = System.IO.Path.Combine(
                System.Environment.GetFolderPath(specialFolder),
                System.IO.Path.GetFileName(linkFile));

            _fileWrapper.Copy(linkFile, destination);

            if (_fileWrapper.Exists(linkFile))
            {
                succeeded = true;
            }
        }
        catch (System.Exception e)
        {
            _log.Exception(e);
            throw;
        }

        return succeeded;
    }

    /// <summary>
    /// linkFile is assigned before the lookup, so the caller receives the resolved path even when
    /// the method returns false.
    /// </summary>
    public bool CheckProgramExistsInAutostart(string programName, System.Environment.SpecialFolder specialFolder,
        out string linkFile)
    {
        if (specialFolder != System.Environment.SpecialFolder.CommonStartup &&
            specialFolder != System.Environment.SpecialFolder.Startup)
        {
            throw new System.ArgumentOutOfRangeException();
        }

        linkFile = $"{System.Environment.GetFolderPath(specialFolder)}{Path.DirectorySeparatorChar}{programName}.lnk";
        var exists = _fileWrapper.Exists(linkFile);
        _log.Debug($"link file '{linkFile}' exists: {exists}");
        return exists;
    }

    /// <summary>
    /// program is used as a full file name including its extension, because the search appends
    /// nothing to it. The method returns false when neither startup folder contains it.
    /// </summary>
    public bool RemoveProgramFromAutostart(string program)
    {
        _log.Info("RemoveProgramFromAutostart( program: '" + program + "' )");
        
        var success = false;
        
        // The order matters because the search keeps the last hit. If the name exists in both
        // folders, the per-user Startup copy is chosen and only that one is deleted.
        var searchFolders = new[]
        {
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonStartup),
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.Startup)
        };
        
        var foundFile = _searchProgramInFolders(searchFolders, program);

        // An empty string is the value the search returns when nothing is found.
        if (foundFile != "")
        {
            _fileWrapper.Delete(foundFile);
            _log.Debug("program deleted from '" + foundFile + "'");
            success = true;
        }

        return success;
    }

    #endregion .. IAutostartHelper ..

    #region Private Methods

    /// <summary>
    /// Checks every folder without stopping at a hit, so the last folder that contains programName
    /// wins. Returns string.Empty when no folder does.
    /// </summary>
    private string _searchProgramInFolders(IEnumerable<string> folders, string programName)
    {
        var foundFile = string.Empty;
        
        foreach (var folder in folders)
        {
            var fullFileName = Path.Combine(folder, programName);

            if (_fileWrapper.Exists(fullFileName))
            {
                foundFile = fullFileName;
            }
        } // .. foreach ..
        
        return foundFile;
    }

    #endregion .. Private Methods ..

    private readonly ILogger _log;
    private readonly IFileWrapper _fileWrapper;
}
