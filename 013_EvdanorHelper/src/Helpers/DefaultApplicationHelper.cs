using System;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// Reads the program registered for a file extension from the registry: the user's choice
    /// (Explorer FileExts\.ext\UserChoice) first, else the class of HKEY_CLASSES_ROOT\.ext, and
    /// from that class its shell\open\command.
    /// </summary>
    public class DefaultApplicationHelper : IDefaultApplicationHelper
    {
        private const string USER_CHOICE_KEY = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Explorer\FileExts\.{0}\UserChoice";
        private const string CLASSES_ROOT = @"HKEY_CLASSES_ROOT\";

        private readonly ILogger _log;
        private readonly IRegistryHelper _registryHelper;

        public DefaultApplicationHelper(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _registryHelper = new RegistryHelper(_log);
        }

        public string GetDefaultApplication(string extension)
        {
            _log.Info($"GetDefaultApplication( extension: '{extension}' )");

            _registryHelper.TryGetRegistryValue(string.Format(USER_CHOICE_KEY, extension), "ProgId", null, out var progId);
            if (string.IsNullOrEmpty(progId as string))
            {
                _registryHelper.TryGetRegistryValue(CLASSES_ROOT + "." + extension, "", null, out progId);
            }
            if (string.IsNullOrEmpty(progId as string))
            {
                return null;
            }

            _registryHelper.TryGetRegistryValue(CLASSES_ROOT + progId + @"\shell\open\command", "", null, out var command);
            var application = GetExecutable(command as string);
            _log.Debug($"default application for '{extension}': '{application}'");
            return application;
        }

        /// <summary>
        /// The executable of an open command such as "C:\...\app.exe" --args "%1" or
        /// C:\...\app.exe "%1"; null for an empty command.
        /// </summary>
        private static string GetExecutable(string command)
        {
            if (string.IsNullOrWhiteSpace(command))
            {
                return null;
            }

            command = command.Trim();
            if (command.StartsWith("\""))
            {
                var end = command.IndexOf('"', 1);
                return end > 1 ? command.Substring(1, end - 1) : null;
            }

            var exe = command.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            return exe > 0 ? command.Substring(0, exe + 4) : command.Split(' ')[0];
        }
    }
}
