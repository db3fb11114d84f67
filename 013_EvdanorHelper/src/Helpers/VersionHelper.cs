/*
 * Reads a file's version as a System.Version and normalises Version values, either dropping the
 * revision or filling unset parts with zero.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Evdanor.Helper.Helpers
{
    public static class VersionHelper
    {
        public static Version TryGetFileVersion(string fileName)
        {
            Version retVal = new Version("0.0.0.0");
            
            if (!File.Exists(fileName))
                return retVal;

            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileName);
                if (versionInfo.FileVersion != null)
                {
                    if (!string.IsNullOrEmpty(versionInfo.FileVersion))
                    {
                        retVal = Version.Parse(versionInfo.FileVersion);
                    }
                    else
                    {
                        // An empty version string falls back to the numeric version fields.
                        retVal = new Version(versionInfo.FileMajorPart, versionInfo.FileMinorPart, versionInfo.FileBuildPart, versionInfo.FilePrivatePart);
                    }
                }
            }
            catch (Exception)
            {
            }

            return retVal;
        }

        /// <summary>
        /// Needs a Build part: for a two-part version such as 1.2, Build is -1 and the
        /// three-argument constructor throws.
        /// </summary>
        public static Version GetVersionWithoutRevision(this Version inputVersion)
        {
            return new Version(inputVersion.Major, inputVersion.Minor, inputVersion.Build);
        }

        /// <summary>
        /// Unset parts report -1 and become 0, so 1.2 turns into 1.2.0.0.
        /// </summary>
        public static Version GetVersionWith4Parts(this Version inputVersion)
        {
            int major = inputVersion.Major;
            int minor = inputVersion.Minor;
            int build = inputVersion.Build;
            int revision = inputVersion.Revision;

            if (major == -1)
            {
                major = 0;
            }

            if (minor == -1)
            {
                minor = 0;
            }

            if (build == -1)
            {
                build = 0;
            }

            if (revision == -1)
            {
                revision = 0;
            }

            return Version.Parse($@"{major}.{minor}.{build}.{revision}");
        }
    }
}
