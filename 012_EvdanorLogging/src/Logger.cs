/*
 * Wraps a Serilog logger behind the Evdanor ILogger interface. The constructors turn a LoggerType
 * flag set, an optional directory and file name, and optionally an IConfiguration into sinks
 * through BuildSerilogLogger, and the instance keeps the resulting logger for its whole lifetime.
 * Each public log method first tests one of the settable LogLevel, VerbosityLevel or LogCategory
 * flags. Most then prefix the text with the compiler-supplied caller file, member and line, and
 * write through a context logger that also carries those values as properties. Category methods
 * such as Memory and Twain go through CustomLog, which maps a LogLevel onto one of the level
 * methods, and Dispose closes the files by disposing the Serilog logger.
 */
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Logging.Sinks;
using Serilog;
using Microsoft.Extensions.Configuration;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System;
using Serilog.Core;

namespace Evdanor.Logging
{
  /// <summary>
  /// Implements the interface over one Serilog logger, built once in whichever constructor runs;
  /// filtering by the flag properties happens here, before Serilog applies its own minimum level.
  /// </summary>
  public class Logger : Interfaces.ILogger, IDisposable
  {
    /// <summary>
    /// Shared by the console, debug and text file sinks. It renders the local timestamp with
    /// milliseconds and UTC offset, the ThreadId property added by the WithThreadId enricher, and
    /// the upper-case level shortened to five characters. The :lj format writes embedded strings
    /// without quotes and complex values as JSON.
    /// </summary>
    private static readonly string OutputTemplate =
      "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{ThreadId}] [{Level:u5}] {Message:lj}{NewLine}{Exception}";

    /// <summary>
    /// Holds the moment of the previous CalcTimeDiffOfLastLog call despite the Ms suffix;
    /// default(DateTime) means no earlier call has happened.
    /// </summary>
    private DateTime _lastLogTimeMs;

    /// <summary>
    /// Assigned only in the constructors; every write and CloseLogFiles go through this instance.
    /// </summary>
    public Serilog.Core.Logger EvdanorSerilogLogger { get; }

    /// <summary>
    /// Bit set that the level methods test with HasFlag; a call logs only when every bit of its own
    /// level is present here.
    /// </summary>
    public LogLevel LogLevel { get; set; } = LogLevel.All;

    /// <summary>
    /// Has no initializer, so it starts at the enum's zero value; a category method such as Memory
    /// logs only once this contains that category's bits.
    /// </summary>
    public LogCategory LogCategory { get; set; }

    /// <summary>
    /// Gates Verbose and the Debug overload that takes a verbosity; containing All lets every
    /// verbosity through.
    /// </summary>
    public VerbosityLevel VerbosityLevel { get; set; }

    /// <summary>
    /// Erstellt einen Logger mit File-Output (Serilog-Format, Standard-Verhalten)
    /// </summary>
    public Logger(string logDirectory, string logFileName,
                  [CallerFilePath] string callerFilePath = null,
                  [CallerMemberName] string callerMemberName = null,
                  [CallerLineNumber] int callerLineNumber = 0)
    {
      // Turns on the console, debug, .log file and both XML outputs; the file outputs appear only
      // if both strings are non-empty.
      EvdanorSerilogLogger = BuildSerilogLogger(
        LoggerType.Serilog | LoggerType.Log4Net | LoggerType.Console | LoggerType.Debug,
        logDirectory, logFileName);
    }

    /// <summary>
    /// Chains with empty directory and file name, so BuildSerilogLogger skips every file-based sink
    /// whatever LoggerType.Default contains.
    /// </summary>
    public Logger() : this(LoggerType.Default)
    {
    }

    /// <summary>
    /// Erstellt einen Logger mit bestimmtem LoggerType
    /// </summary>
    public Logger(LoggerType loggerType, string logDirectory = "", string logFileName = "",
                  [CallerFilePath] string callerFilePath = null,
                  [CallerMemberName] string callerMemberName = null,
                  [CallerLineNumber] int callerLineNumber = 0)
    {
      // The caller-info parameters are filled by the compiler but are not passed on; only the type
      // and the paths shape the logger.
      EvdanorSerilogLogger = BuildSerilogLogger(loggerType, logDirectory, logFileName);
    }

    /// <summary>
    /// Erstellt einen Logger mit IConfiguration (aus appsettings.json, Standard für Applications)
    /// </summary>
    public Logger(LoggerType loggerType, IConfiguration configuration, string logDirectory = "", string logFileName = "",
                  [CallerFilePath] string callerFilePath = null,
                  [CallerMemberName] string callerMemberName = null,
                  [CallerLineNumber] int callerLineNumber = 0)
    {
      // Settings from the configuration are read before the sinks chosen by loggerType are added,
      // so both sets of sinks end up on the same logger.
      EvdanorSerilogLogger = BuildSerilogLogger(loggerType, logDirectory, logFileName, configuration);
    }

    /// <summary>
    /// Erstellt einen Logger mit mehreren Sinks (kombinierbar)
    /// </summary>
    public Logger(List<LoggerType> loggerTypes, string logDirectory = "", string logFileName = "",
                  [CallerFilePath] string callerFilePath = null,
                  [CallerMemberName] string callerMemberName = null,
                  [CallerLineNumber] int callerLineNumber = 0)
    {
      // Starts from the empty flag set, so an empty list adds no sink that has a nonzero flag
      // value.
      LoggerType combinedType = 0;
      // ORs the flags together, so duplicates have no further effect: a list of Console, File and
      // Console gives the same result as Console plus File. A null list throws here.
      foreach (var lt in loggerTypes)
      {
        combinedType |= lt;
      }
      EvdanorSerilogLogger = BuildSerilogLogger(combinedType, logDirectory, logFileName);
    }

    /// <summary>
    /// Builds the Serilog logger with the specified sink types.
    /// </summary>
    private static Serilog.Core.Logger BuildSerilogLogger(LoggerType loggerType, string logDirectory, string logFileName, IConfiguration configuration = null)
    {
      // The thread enricher supplies {ThreadId} for OutputTemplate; FromLogContext adds properties
      // pushed through Serilog's LogContext to each event.
      var config = new LoggerConfiguration()
        .Enrich.WithThreadId()
        .Enrich.FromLogContext();

      // IConfiguration hat Priorität (für Applications)
      if (configuration != null)
      {
        // The configuration decides the minimum level and may add sinks of its own. If it sets no
        // level, Serilog's default of Information applies, so Debug events from this class are
        // dropped.
        config.ReadFrom.Configuration(configuration);
      }
      else
      {
        // Without a configuration the floor is Debug, so only Serilog's Verbose level is filtered
        // out at this stage.
        config.MinimumLevel.Debug();
      }

      // Console Sink
      if (loggerType.HasFlag(LoggerType.Console))
      {
        // Each sink is added at most once, because every flag is tested independently with
        // HasFlag.
        config.WriteTo.Console(outputTemplate: OutputTemplate);
      }

      // Debug Sink (Debug-Window in Visual Studio)
      if (loggerType.HasFlag(LoggerType.Debug))
      {
        // Writes through System.Diagnostics debug output, which is visible when a debugger is
        // attached.
        config.WriteTo.Debug(outputTemplate: OutputTemplate);
      }

      // File Sink (Serilog-Format, textuell)
      if (loggerType.HasFlag(LoggerType.Serilog) || loggerType.HasFlag(LoggerType.File))
      {
        // Serilog and File lead to the same single text file; having both flags set still adds it
        // only once.
        if (!string.IsNullOrEmpty(logDirectory) && !string.IsNullOrEmpty(logFileName))
        {
          // Example: directory C:\logs and name app give C:\logs\app.log.
          string logPath = System.IO.Path.Combine(logDirectory, logFileName + ".log");
          // Caps each file at 1 MiB (1048576 bytes = 1024 × 1024), rolls to a new numbered file
          // when the cap is reached, and keeps two files. Shared mode lets several processes
          // append to the same path.
          config.WriteTo.File(
            logPath,
            fileSizeLimitBytes: 1048576,
            shared: true,
            rollOnFileSizeLimit: true,
            retainedFileCountLimit: 2,
            outputTemplate: OutputTemplate);
        }
      }

      // Log4Net Sink - XML-Format im log4j-Schema
      if (loggerType.HasFlag(LoggerType.Log4Net))
      {
        // Uses the same rule as the text file: without both a directory and a name, no XML output
        // is configured.
        if (!string.IsNullOrEmpty(logDirectory) && !string.IsNullOrEmpty(logFileName))
        {
          // Example: C:\logs and app give C:\logs\app.xml, written in the log4j XML schema by the
          // Log4jXml sink extension.
          string xmlPath = System.IO.Path.Combine(logDirectory, logFileName + ".xml");
          // This XML output and the archive copy below take the same path stem but a different
          // argument set; both receive every event.
          config.WriteTo.Log4jXml(xmlPath, 1048576, 0, "-yyyy-MM-dd", 0, 10, null);

          // Zusaetzliche Kopie im Archiv-Verzeichnis
          string archivDir = System.IO.Path.Combine(logDirectory, "Archiv");
          string archivPath = System.IO.Path.Combine(archivDir, logFileName + ".xml");
          // The copy goes to an Archiv subfolder of the log directory, for example
          // C:\logs\Archiv\app.xml.
          config.WriteTo.Log4jXml(archivPath, 1048576, 1, "-yyyy-MM-dd", 14, 10, null);
        }
      }

      // Sinks must be attached before this call; the finished logger cannot gain sinks afterwards.
      return config.CreateLogger();
    }

    /// <summary>
    /// Gibt den formatierten Source-File-Pfad zurück (bezogen auf src, Assemblies oder Applications)
    /// </summary>
    public static string GetSourceFileInformation(string callingProject, string callerFilePath, string callerMemberName, int callerLineNumber)
    {
      if (string.IsNullOrEmpty(callerFilePath))
      {
        return $"[] {callerMemberName} ({callerLineNumber})";
      }

      // Normalize path separators
      string normalizedPath = callerFilePath.Replace('\\', '/');

      // Remove .cs extension
      if (normalizedPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
      {
        // Example trace: C:\repo\src\App\Main.cs becomes C:/repo/src/App/Main after separator
        // normalisation and removal of the three characters of ".cs".
        normalizedPath = normalizedPath.Substring(0, normalizedPath.Length - 3);
      }

      // Extract relative path starting from src, Assemblies or Applications
      string[] searchPatterns = { "/src/", "/Assemblies/", "/Applications/" };
      // Patterns are tried in order and the first one found wins, so /src/ takes precedence over
      // /Assemblies/ even if /Assemblies/ occurs earlier in the path. Matching ignores case.
      // Continuing the example: "/src/" is found and the path becomes /src/App/Main.
      foreach (string pattern in searchPatterns)
      {
        int srcIndex = normalizedPath.IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
        if (srcIndex >= 0)
        {
          // Keeps the leading slash of the matched segment, so the result starts with "/".
          normalizedPath = normalizedPath.Substring(srcIndex);
          break;
        }
      }

      // Remove drive letter if present
      if (normalizedPath.Length > 2 && normalizedPath[1] == ':')
      {
        // Reached with a drive letter only when no pattern matched, because a trimmed path starts
        // with "/". For example, C:/tools/Foo becomes /tools/Foo.
        normalizedPath = normalizedPath.Substring(2);
      }

      // The example yields "[/src/App/Main] Run (42)"; a null member name renders as nothing.
      return $"[{normalizedPath}] {callerMemberName} ({callerLineNumber})";
    }

    /// <summary>
    /// Gibt den "hübsch" aufbereiteten CallerFilePath zurück: ohne .cs, ohne Laufwerksbuchstabe etc.
    /// </summary>
    private static string GetNormalizedSourcePath(string callerFilePath)
    {
      // Repeats the path trimming of GetSourceFileInformation without the brackets, member and
      // line. The result feeds the CallerFilePath event property.
      if (string.IsNullOrEmpty(callerFilePath))
      {
        return "";
      }

      // Normalize path separators
      string normalizedPath = callerFilePath.Replace('\\', '/');

      // Remove .cs extension
      if (normalizedPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
      {
        normalizedPath = normalizedPath.Substring(0, normalizedPath.Length - 3);
      }

      // Extract relative path starting from src, Assemblies or Applications
      string[] searchPatterns = { "/src/", "/Assemblies/", "/Applications/" };
      foreach (string pattern in searchPatterns)
      {
        int srcIndex = normalizedPath.IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
        if (srcIndex >= 0)
        {
          normalizedPath = normalizedPath.Substring(srcIndex);
          break;
        }
      }

      // Remove drive letter if present
      if (normalizedPath.Length > 2 && normalizedPath[1] == ':')
      {
        normalizedPath = normalizedPath.Substring(2);
      }

      // Same example result as above: /src/App/Main.
      return normalizedPath;
    }

    /// <summary>
    /// Gibt die Zeitdifferenz bis zum letzten Log-Eintrag zurück
    /// </summary>
    private int CalcTimeDiffOfLastLog()
    {
      // Returns 0 on the first call and the milliseconds elapsed since the previous call after
      // that, then records the current time for the next call.
      TimeSpan timeDiff = new TimeSpan();
      DateTime now = DateTime.Now;
      // Skips the subtraction when no earlier time exists, leaving timeDiff at zero.
      if (_lastLogTimeMs != default(DateTime))
      {
        timeDiff = DateTime.Now.Subtract(_lastLogTimeMs);
      }
      _lastLogTimeMs = now;
      // The cast truncates toward zero, so 15.9 ms becomes 15.
      return (int)timeDiff.TotalMilliseconds;
    }

    /// <summary>
    /// Produces prefix + " - " + message, for example "[/src/App/Main] Run (42) - started". The
    /// result is handed to Serilog as its message template.
    /// </summary>
    private string BuildMessage(string message, string callerFilePath = null,
                                string callerMemberName = null,
                                int callerLineNumber = 0)
    {
      return GetSourceFileInformation(null, callerFilePath, callerMemberName, callerLineNumber) + " - " + message;
    }

    /// <summary>
    /// Baut einen Message-Template-String (inkl. Prefix <c>[file] method (line)</c>), in dem alle
    /// geloggten Operanden reine Serilog-Parameter bleiben ({Name}).
    /// </summary>
    private string BuildStructuredTemplate(string callerFilePath, string callerMemberName, int callerLineNumber, string messageTemplate)
    {
      // Same prefix as BuildMessage, but the caller's template keeps its {Name} placeholders, so
      // the generic overloads can bind values to them. A null template becomes an empty string
      // after the separator.
      return GetSourceFileInformation(null, callerFilePath, callerMemberName, callerLineNumber) + " - " + (messageTemplate ?? "");
    }

    /// <summary>
    /// Erstellt einen scoped Logger mit Caller-Info als Log-Event-Properties
    /// </summary>
    private Serilog.ILogger EnrichWithCallerInfo(string callerFilePath, string callerMemberName, int callerLineNumber)
    {
      // Each call creates a fresh context logger, so the three properties apply only to the one
      // event written through it. OutputTemplate does not reference them, so the text sinks show
      // caller data only through the message prefix.
      return EvdanorSerilogLogger
        .ForContext("CallerFilePath", GetNormalizedSourcePath(callerFilePath))
        .ForContext("CallerMemberName", callerMemberName ?? "")
        .ForContext("CallerLineNumber", callerLineNumber);
    }

    public void ClearLoggerInstances()
    {
    }

    /// <summary>
    /// Disposing flushes and closes the file sinks; the null-conditional call does nothing if no
    /// logger was assigned.
    /// </summary>
    public void CloseLogFiles()
    {
      // Serilog hält die geöffneten Log-Dateien bis zum Dispose() des Loggers offen.
      EvdanorSerilogLogger?.Dispose();
    }

    /// <summary>
    /// Gibt alle Ressourcen des Loggers frei (Log-Dateien werden dabei geschlossen).
    /// </summary>
    public void Dispose()
    {
      // Dispose and CloseLogFiles do the same work, so either one releases the files.
      CloseLogFiles();
    }

    /// <summary>
    /// Message defaults to empty, so Info() with no arguments still writes the caller prefix
    /// followed by " - ".
    /// </summary>
    public void Info(string message = "",
                     [CallerFilePath] string callerFilePath = null,
                     [CallerMemberName] string callerMemberName = null,
                     [CallerLineNumber] int callerLineNumber = 0)
    {
      // The LogLevel test comes first, so a disabled level costs no string building or context
      // logger.
      if (!LogLevel.HasFlag(LogLevel.Info)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      // The prefixed text becomes the Serilog template and the three caller values travel as
      // properties.
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Information(message);
    }

    public void Debug(string message,
                      [CallerFilePath] string callerFilePath = null,
                      [CallerMemberName] string callerMemberName = null,
                      [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Debug)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Debug(message);
    }

    public void Debug(string message, VerbosityLevel verbosityLevel,
                      [CallerFilePath] string callerFilePath = null,
                      [CallerMemberName] string callerMemberName = null,
                      [CallerLineNumber] int callerLineNumber = 0)
    {
      // Only VerbosityLevel is consulted here; LogLevel.Debug is not checked. The event still
      // passes Serilog's own minimum level.
      if (!VerbosityLevel.HasFlag(VerbosityLevel.All) && !VerbosityLevel.HasFlag(verbosityLevel)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Debug(message);
    }

    public void Warn(string message,
                     [CallerFilePath] string callerFilePath = null,
                     [CallerMemberName] string callerMemberName = null,
                     [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Warn)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Warning(message);
    }

    public void Error(string message,
                      [CallerFilePath] string callerFilePath = null,
                      [CallerMemberName] string callerMemberName = null,
                      [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Error)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Error(message);
    }

    public void Fatal(string message,
                     [CallerFilePath] string callerFilePath = null,
                     [CallerMemberName] string callerMemberName = null,
                     [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Fatal)) return;
      message = BuildMessage(message, callerFilePath, callerMemberName, callerLineNumber);
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Fatal(message);
    }

    public void Exception(Exception exception,
                          [CallerFilePath] string callerFilePath = null,
                          [CallerMemberName] string callerMemberName = null,
                          [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Exception)) return;
      // Gated on LogLevel.Exception but written at Fatal level. The exception's Message serves as
      // the template and no caller prefix is added, while the caller properties are still
      // attached.
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber).Fatal(exception, exception.Message);
    }

    // --- Strukturierte Log-Methoden (Serilog-Message-Template, named placeholders) ---
    // leiten 1:1 an die jeweilige ILogger-Overload-Familie weiter; das Message-Template traegt
    // dabei den einheitlichen Prefix (siehe BuildStructuredTemplate), die per Named Placeholder
    // uebergebenen Werte bleiben als {Name} echte Serilog-Properties

    public void Info<T>(string messageTemplate, T propertyValue,
                        [CallerFilePath] string callerFilePath = null,
                        [CallerMemberName] string callerMemberName = null,
                        [CallerLineNumber] int callerLineNumber = 0)
    {
      // The generic overloads hand typed values to Serilog's matching overloads instead of
      // building an object array. The values bind to the template's placeholders in order: for
      // "Loaded {Count} items" with 5, Count becomes a property with value 5.
      if (!LogLevel.HasFlag(LogLevel.Info)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Information(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue);
    }

    /// <summary>
    /// Two values fill the first two placeholders of the template in order; the caller attributes
    /// follow them and stay compiler-filled.
    /// </summary>
    public void Info<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1,
                             [CallerFilePath] string callerFilePath = null,
                             [CallerMemberName] string callerMemberName = null,
                             [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Info)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Information(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1);
    }

    public void Info<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2,
                                 [CallerFilePath] string callerFilePath = null,
                                 [CallerMemberName] string callerMemberName = null,
                                 [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Info)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Information(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1, propertyValue2);
    }

    public void Debug<T>(string messageTemplate, T propertyValue,
                         [CallerFilePath] string callerFilePath = null,
                         [CallerMemberName] string callerMemberName = null,
                         [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Debug)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Debug(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue);
    }

    public void Debug<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1,
                              [CallerFilePath] string callerFilePath = null,
                              [CallerMemberName] string callerMemberName = null,
                              [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Debug)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Debug(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1);
    }

    public void Debug<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2,
                                  [CallerFilePath] string callerFilePath = null,
                                  [CallerMemberName] string callerMemberName = null,
                                  [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Debug)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Debug(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1, propertyValue2);
    }

    public void Warn<T>(string messageTemplate, T propertyValue,
                        [CallerFilePath] string callerFilePath = null,
                        [CallerMemberName] string callerMemberName = null,
                        [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Warn)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Warning(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue);
    }

    public void Warn<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1,
                             [CallerFilePath] string callerFilePath = null,
                             [CallerMemberName] string callerMemberName = null,
                             [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Warn)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Warning(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1);
    }

    public void Warn<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2,
                                 [CallerFilePath] string callerFilePath = null,
                                 [CallerMemberName] string callerMemberName = null,
                                 [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Warn)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Warning(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1, propertyValue2);
    }

    public void Error<T>(string messageTemplate, T propertyValue,
                         [CallerFilePath] string callerFilePath = null,
                         [CallerMemberName] string callerMemberName = null,
                         [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Error)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Error(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue);
    }

    public void Error<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1,
                              [CallerFilePath] string callerFilePath = null,
                              [CallerMemberName] string callerMemberName = null,
                              [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Error)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Error(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1);
    }

    public void Error<T0, T1, T2>(string messageTemplate, T0 propertyValue0, T1 propertyValue1, T2 propertyValue2,
                                  [CallerFilePath] string callerFilePath = null,
                                  [CallerMemberName] string callerMemberName = null,
                                  [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Error)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Error(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1, propertyValue2);
    }

    /// <summary>
    /// Error mit Exception und Message-Template-Parametern; wird ohne Caller-Info und ohne
    /// Prefix direkt an den Serilog-Logger weitergereicht.
    /// </summary>
    public void Error(Exception exception, string messageTemplate, params object[] propertyValues)
    {
      // The params array cannot be followed by caller-info attributes, so this overload writes
      // straight to the Serilog logger without a prefix or caller properties.
      if (!LogLevel.HasFlag(LogLevel.Error)) return;
      EvdanorSerilogLogger.Error(exception, messageTemplate, propertyValues);
    }

    public void Fatal<T>(string messageTemplate, T propertyValue,
                         [CallerFilePath] string callerFilePath = null,
                         [CallerMemberName] string callerMemberName = null,
                         [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Fatal)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Fatal(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue);
    }

    public void Fatal<T0, T1>(string messageTemplate, T0 propertyValue0, T1 propertyValue1,
                             [CallerFilePath] string callerFilePath = null,
                             [CallerMemberName] string callerMemberName = null,
                             [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogLevel.HasFlag(LogLevel.Fatal)) return;
      EnrichWithCallerInfo(callerFilePath, callerMemberName, callerLineNumber)
        .Fatal(BuildStructuredTemplate(callerFilePath, callerMemberName, callerLineNumber, messageTemplate), propertyValue0, propertyValue1);
    }

    /// <summary>
    /// Fatal mit Exception und Message-Template-Parametern; wird ohne Caller-Info und ohne
    /// Prefix direkt an den Serilog-Logger weitergereicht.
    /// </summary>
    public void Fatal(Exception exception, string messageTemplate, params object[] propertyValues)
    {
      if (!LogLevel.HasFlag(LogLevel.Fatal)) return;
      // Like the Error overload with an exception, this bypasses caller info and the prefix; only
      // the LogLevel.Fatal check applies.
      EvdanorSerilogLogger.Fatal(exception, messageTemplate, propertyValues);
    }

    private void CustomLog(string categoryName, string message, LogLevel logLevel = LogLevel.Debug, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0)
    {
      // Example: category MEMORY and message "freed" give "*[MEMORY] freed", which the chosen
      // level method then prefixes with caller info.
      string logMsg = "*[" + categoryName + "] " + message;

      switch (logLevel)
      {
        case LogLevel.Info:
          // Each target method applies its own LogLevel test again, so a category message also
          // needs its mapped level enabled.
          Info(logMsg, callerFilePath, callerMemberName, callerLineNumber);
          break;
        // None discards the message, even though the category check has already passed.
        case LogLevel.None:
          break;
        case LogLevel.Warn:
          Warn(logMsg, callerFilePath, callerMemberName, callerLineNumber);
          break;
        case LogLevel.Error:
          Error(logMsg, callerFilePath, callerMemberName, callerLineNumber);
          break;
        case LogLevel.Fatal:
        // Exception shares the Fatal path here, so category messages never attach an exception
        // object.
        case LogLevel.Exception:
          Fatal(logMsg, callerFilePath, callerMemberName, callerLineNumber);
          break;
        // Debug and any value without its own case, such as All, end up as Debug events.
        default:
          Debug(logMsg, callerFilePath, callerMemberName, callerLineNumber);
          break;
      }
    }

    #region Eigene Methoden hier rein
    public void Result(bool result, string message = "", [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0)
    {
      // Tests the level that will actually be used, true mapping to Debug and false to Error;
      // Debug and Error repeat that test themselves.
      if ((result && !LogLevel.HasFlag(LogLevel.Debug)) || (!result && !LogLevel.HasFlag(LogLevel.Error))) return;

      if (result)
      {
        // Example: Result(true, "Save") writes "[RESULT] Save OK" at Debug; with false it writes
        // "[RESULT] Save FAILED" at Error.
        Debug("[RESULT] " + message + " OK", callerFilePath, callerMemberName, callerLineNumber);
      }
      else
      {
        Error("[RESULT] " + message + " FAILED", callerFilePath, callerMemberName, callerLineNumber);
      }
    }

    public void Verbose(string message, VerbosityLevel verbosity = VerbosityLevel.V1,
                        [CallerFilePath] string callerFilePath = null,
                        [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0)
    {
      // Passes when VerbosityLevel contains All or every bit of the requested verbosity.
      if (!VerbosityLevel.HasFlag(VerbosityLevel.All) && !VerbosityLevel.HasFlag(verbosity)) return;

      // After this gate, Debug also requires LogLevel.Debug. Verbose("x") writes "[V1] x", with
      // the enum name rendered inside the brackets.
      Debug($"[{verbosity}] {message}", callerFilePath, callerMemberName, callerLineNumber);
    }

    public void Memory(string message, LogLevel logLevel = LogLevel.Debug,
                      [CallerFilePath] string callerFilePath = null,
                      [CallerMemberName] string callerMemberName = null,
                      [CallerLineNumber] int callerLineNumber = 0)
    {
      // Explicit caller values are passed along, so the prefix names the code that called Memory,
      // not CustomLog.
      if (!LogCategory.HasFlag(LogCategory.Memory)) return;
      CustomLog("MEMORY", message, logLevel, callerFilePath, callerMemberName, callerLineNumber);
    }

    public void Twain(string message, LogLevel logLevel = LogLevel.Debug,
                      [CallerFilePath] string callerFilePath = null,
                      [CallerMemberName] string callerMemberName = null,
                      [CallerLineNumber] int callerLineNumber = 0)
    {
      if (!LogCategory.HasFlag(LogCategory.Twain)) return;
      CustomLog("TWAIN", message, logLevel, callerFilePath, callerMemberName, callerLineNumber);
    }

    public void FileProcessing(string message, LogLevel logLevel = LogLevel.Debug,
                      string callerFilePath = null,
                      string callerMemberName = null,
                      int callerLineNumber = 0)
    {
      if (!LogCategory.HasFlag(LogCategory.FileProcessing)) return;
      CustomLog("FILE PROCESSING", message, logLevel, callerFilePath, callerMemberName, callerLineNumber);
    }

    public void DocumentProcessing(string message, LogLevel logLevel = LogLevel.Debug,
                      string callerFilePath = null,
                      string callerMemberName = null,
                      int callerLineNumber = 0)
    {
      if (!LogCategory.HasFlag(LogCategory.DocumentProcessing)) return;
      CustomLog("DOCUMENT PROCESSING", message, logLevel, callerFilePath, callerMemberName, callerLineNumber);
    }

    public void Time(string message, LogLevel logLevel = LogLevel.Debug,
                      string callerFilePath = null,
                      string callerMemberName = null,
                      int callerLineNumber = 0)
    {
      // Follows the same steps as the other category methods; only the flag and the bracketed
      // label differ.
      if (!LogCategory.HasFlag(LogCategory.Time)) return;
      CustomLog("TIME/STOP WATCH", message, logLevel, callerFilePath, callerMemberName, callerLineNumber);
    }
    #endregion
  }
}
