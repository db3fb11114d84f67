/*
 * Holds the log level, log category and verbosity.
 */
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Config.Models
{
    public class LogSettings
    {
        /// <summary>
        /// Flag values combined with |, so the defaults enable six levels and seven categories at
        /// once. The parameterless constructor keeps them, while the three-argument constructor
        /// replaces all three settings.
        /// </summary>
        public LogLevel LogLevel { get; set; } = LogLevel.Verbose | LogLevel.Debug | LogLevel.Info | LogLevel.Warning | LogLevel.Success | LogLevel.Error;
        public LogCategory LogCategory { get; set; } = LogCategory.Default | LogCategory.Device | LogCategory.Process | LogCategory.Api | LogCategory.Ki | LogCategory.Ldap | LogCategory.GraceMode;
        public VerbosityLevel VerbosityLevel { get; set; }

        [System.Obsolete]
        public bool LogMicrosoft365MailConnections { get; set; }

        public LogSettings() { }

        public LogSettings(LogLevel logLevel, LogCategory logCategory, VerbosityLevel verbosityLevel)
        {
            LogLevel = logLevel;
            LogCategory = logCategory;
            VerbosityLevel = verbosityLevel;
        }
    }
}
