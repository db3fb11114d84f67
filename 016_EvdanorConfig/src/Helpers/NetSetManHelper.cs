using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// Settings of the installed NetSetMan (network profile tool), kept in the settings.ini of its
    /// program folder (016 VersionUpdateHelper is its only caller, so it lives in 016 under the
    /// helper namespace the caller imports).
    /// </summary>
    public class NetSetManHelper : INetSetManHelper
    {
        private const string SETTINGS_FILE = "settings.ini";
        private const string SECTION = "[General]";
        private const string UPDATE_CHECK_KEY = "UpdateCheck";

        private readonly ILogger _log;

        public NetSetManHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Writes UpdateCheck=0 into the [General] section of every NetSetMan settings.ini found;
        /// false when NetSetMan is not installed.
        /// </summary>
        public bool DisableUpdateCheck()
        {
            _log.Info("DisableUpdateCheck()");
            var found = false;
            foreach (var programFiles in new[] { Environment.SpecialFolder.ProgramFiles, Environment.SpecialFolder.ProgramFilesX86 })
            {
                var iniFile = Path.Combine(Environment.GetFolderPath(programFiles), "NetSetMan", SETTINGS_FILE);
                if (!File.Exists(iniFile))
                {
                    continue;
                }

                var lines = File.ReadAllLines(iniFile).ToList();
                var section = lines.FindIndex(l => l.Trim().Equals(SECTION, StringComparison.OrdinalIgnoreCase));
                if (section < 0)
                {
                    lines.Add(SECTION);
                    section = lines.Count - 1;
                }

                var end = lines.FindIndex(section + 1, l => l.TrimStart().StartsWith("["));
                end = end < 0 ? lines.Count : end;
                var key = lines.FindIndex(section + 1, end - section - 1, l => l.TrimStart().StartsWith(UPDATE_CHECK_KEY + "=", StringComparison.OrdinalIgnoreCase));
                if (key >= 0)
                {
                    lines[key] = $"{UPDATE_CHECK_KEY}=0";
                }
                else
                {
                    lines.Insert(section + 1, $"{UPDATE_CHECK_KEY}=0");
                }

                File.WriteAllLines(iniFile, lines);
                _log.Info($"update check disabled in '{iniFile}'");
                found = true;
            }

            return found;
        }
    }
}
