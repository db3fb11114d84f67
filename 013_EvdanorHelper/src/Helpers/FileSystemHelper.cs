using System;
using System.Diagnostics;
using System.IO;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Helpers;

public class FileSystemHelper : IFileSystemHelper
{
    private readonly ILogger _log;

    public FileSystemHelper(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    #region Copy folder

    /// <summary>
    /// Copies the whole tree; returns false and logs when the source is missing or any target file
    /// already exists.
    /// </summary>
    public bool TryCopyFolder(string srcPath, string trgPath)
    {
        try
        {
            DirectoryCopy(srcPath, trgPath, true);
        }
        // ReSharper disable once RedundantCatchClause
        catch (Exception e)
        {
            _log.Exception(e);
            // in case of an error we always return false
            return false;
        }

        return true;
    }

    /// <summary>
    /// Copy folder #1
    /// </summary>
    private void CopyDirRecursive(string sourcePath, string targetPath)
    {
        // Path mapping uses string Replace, so every occurrence of sourcePath inside a path is
        // replaced, not only the prefix.
        foreach (var dirPath in Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories))
        {
            Directory.CreateDirectory(dirPath.Replace(sourcePath, targetPath));
        }

        foreach (var newPath in Directory.GetFiles(sourcePath, "*.*", SearchOption.AllDirectories))
        {
            File.Copy(newPath, newPath.Replace(sourcePath, targetPath), true);
        }
    }

    /// <summary>
    /// Copy folder #2
    /// </summary>
    private void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
    {
        // Get the subdirectories for the specified directory.
        DirectoryInfo dir = new DirectoryInfo(sourceDirName);

        if (!dir.Exists)
        {
            throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " +
                                                 sourceDirName);
        }

        // The subfolder list is taken before creating the target, so a target nested inside the
        // source is not copied into itself at this level.
        DirectoryInfo[] dirs = dir.GetDirectories();
        // If the destination directory doesn't exist, create it.
        Directory.CreateDirectory(destDirName);

        // Get the files in the directory and copy them to the new location.
        FileInfo[] files = dir.GetFiles();
        foreach (FileInfo file in files)
        {
            string tempPath = Path.Combine(destDirName, file.Name);
            // overwrite is false: an existing file aborts the copy with IOException, leaving the
            // files already copied in place.
            file.CopyTo(tempPath, false);
        }

        // If copying subdirectories, copy them and their contents to new location.
        if (copySubDirs)
        {
            foreach (DirectoryInfo subdir in dirs)
            {
                string tempPath = Path.Combine(destDirName, subdir.Name);
                DirectoryCopy(subdir.FullName, tempPath, true);
            }
        }
    }

    #endregion

    #region Copy file

    /// <summary>
    /// Result of 1 or more methods
    /// </summary>
    /// <param name="srcFile">Source file</param>
    /// <param name="trgFile">Target file</param>
    /// <returns>true on success, else false</returns>
    public bool TryCopyFile(string srcFile, string trgFile)
    {
        try
        {
            // Fails when the target exists, which then hands over to the next method that
            // overwrites it.
            CopyFileFile(srcFile, trgFile);
        }
        // ReSharper disable once RedundantCatchClause
        catch (Exception e)
        {
            _log.Exception(e);
            // in case of an error try next method
            try
            {
                CopyFileFileInfo(srcFile, trgFile);
            }
            // ReSharper disable once RedundantCatchClause
            catch (Exception e2)
            {
                _log.Exception(e2);
                // in case of an error try next method
                try
                {
                    CopyFileStream(srcFile, trgFile);
                }
                // ReSharper disable once RedundantCatchClause
                catch (Exception e3)
                {
                    _log.Exception(e3);
                    // in case of an error try next method
                    try
                    {
                        CopyFileProcessStart(srcFile, trgFile);
                    }
                    // ReSharper disable once RedundantCatchClause
                    catch (Exception e4)
                    {
                        _log.Exception(e4);
                        // in case of an error we stop and return false
                        return false;
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 1st option to copy a file
    /// </summary>
    /// <param name="srcFile">Source file</param>
    /// <param name="trgFile">Target file</param>
    private void CopyFileFile(string srcFile, string trgFile)
    {
        File.Copy(srcFile, trgFile);
    }

    /// <summary>
    /// 2nd option to copy a file
    /// </summary>
    /// <param name="srcFile">Source file</param>
    /// <param name="trgFile">Target file</param>
    private void CopyFileFileInfo(string srcFile, string trgFile)
    {
        // If the destination file already exists, make sure you use the 'true' switch on the CopyTo() method to 
        // delete the existing file and copy the new one from your source       
        FileInfo file = new FileInfo(srcFile);
        file.CopyTo(trgFile, true);
    }

    /// <summary>
    /// 3rd option to copy a file
    /// </summary>
    /// <param name="srcFile">Source file</param>
    /// <param name="trgFile">Target file</param>
    private void CopyFileStream(string srcFile, string trgFile)
    {
        // FileShare.ReadWrite lets the source be read while another process still has it open for
        // writing.
        using (FileStream fs = new FileStream(srcFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        {
            // FileMode.Create truncates an existing target, so a failed copy can leave a partial
            // file behind.
            using (FileStream ts = new FileStream(trgFile, FileMode.Create))
            {
                byte[] b = new byte[65536];
                int n;
                while ((n = fs.Read(b, 0, b.Length)) > 0)
                {
                    ts.Write(b, 0, n);
                }
            }
        }
    }

    /// <summary>
    /// 4th option to copy a file
    /// </summary>
    /// <param name="srcFile">Source file</param>
    /// <param name="trgFile">Target file</param>
    private void CopyFileProcessStart(string srcFile, string trgFile)
    {
        // a quote would end the quoted path and let the rest run as a command
        if ((srcFile?.Contains('"') ?? false) || (trgFile?.Contains('"') ?? false))
        {
            throw new ArgumentException("File path must not contain quotes.");
        }

        Process p = new Process();
        p.StartInfo.UseShellExecute = false;
        p.StartInfo.RedirectStandardOutput = true;
        p.StartInfo.FileName = "cmd.exe";
        p.StartInfo.Arguments = "/C copy \"" + srcFile + "\" \"" + trgFile + "\"";
        p.Start(); //run process

        // Output is read fully before WaitForExit so a full output pipe cannot block the child
        // process.
        string cmdOutput = p.StandardOutput.ReadToEnd();
        _log.Debug(cmdOutput);

        // A non-zero exit code of the copy command is reported to TryCopyFile as a failure.
        p.WaitForExit();
        int exitCode = p.ExitCode;
        p.Close();
        if (exitCode != 0)
        {
            throw new IOException("Copy command failed with exit code " + exitCode + ".");
        }
    }

    #endregion Copy file
}
