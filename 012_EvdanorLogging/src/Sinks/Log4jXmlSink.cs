/*
 * Serilog sink that appends each event as a log4j XML fragment to one file and rolls that file by
 * size or by day. Emit formats the event outside the lock, then under the lock calls RollIfNeeded
 * and appends, opening the file anew for each event. _currentDay is the state shared between
 * rolls: it names the rolled file and shows when the day has changed. Log4jXmlSinkExtensions
 * registers the sink through WriteTo.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Evdanor.Logging.Sinks
{
  /// <summary>
  /// Writes each event as a log4j XML event fragment (the form Log4NetParser and the logger view
  /// read back). The file rolls to "name{datePattern}.N.xml" when it reaches maxFileSize
  /// (rollingStyle 0) or when the day changes as well (rollingStyle 1); at most
  /// maxSizeRollBackups rolled files are kept, and with maxAgeDays above 0 older ones are removed.
  /// </summary>
  public class Log4jXmlSink : ILogEventSink
  {
    /// <summary>
    /// Serialises rolling and appending between threads that share this instance; two sink
    /// instances on the same path do not share it.
    /// </summary>
    private readonly object _lock = new();
    private readonly string _path;
    private readonly long _maxFileSize;
    private readonly int _rollingStyle;
    private readonly string _datePattern;
    private readonly int _maxAgeDays;
    private readonly int _maxSizeRollBackups;
    private readonly IFormatProvider _formatProvider;
    private readonly string _loggerName;
    /// <summary>
    /// The day of the entries in the current file, set at construction and after each roll; a file
    /// left from an earlier run is named with this day when it rolls.
    /// </summary>
    private DateTime _currentDay = DateTime.Today;

    public Log4jXmlSink(string path, long maxFileSize, int rollingStyle, string datePattern, int maxAgeDays, int maxSizeRollBackups, IFormatProvider formatProvider)
    {
      _path = path;
      _maxFileSize = maxFileSize;
      _rollingStyle = rollingStyle;
      _datePattern = datePattern ?? "";
      _maxAgeDays = maxAgeDays;
      _maxSizeRollBackups = maxSizeRollBackups;
      _formatProvider = formatProvider;
      // The file name without extension becomes the logger attribute, e.g. "logs/app.xml" gives
      // "app".
      _loggerName = Path.GetFileNameWithoutExtension(path);
      // The full path is resolved first so that a relative path also yields a directory to create.
      Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
    }

    public void Emit(LogEvent logEvent)
    {
      // Formatting outside the lock keeps the locked section down to the file work.
      string xml = Format(logEvent);
      lock (_lock)
      {
        // Rolling comes before opening, so the event lands in the fresh file when a roll happens.
        RollIfNeeded();
        // No handle stays open between events, so RollIfNeeded can move the file; FileMode.Append
        // creates the file when it is missing, and ReadWrite sharing lets readers open it
        // meanwhile.
        using var stream = new FileStream(_path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
        // No byte order mark is written, so the file holds only the XML fragments.
        using var writer = new StreamWriter(stream, new UTF8Encoding(false));
        writer.Write(xml);
      }
    }

    private string Format(LogEvent logEvent)
    {
      var builder = new StringBuilder();
      // Fragment conformance allows a bare element with no root, so the file is a sequence of
      // event elements, not one XML document.
      var settings = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
      using (var xml = XmlWriter.Create(builder, settings))
      {
        xml.WriteStartElement("log4j", "event", "log4j");
        xml.WriteAttributeString("logger", _loggerName);
        // Unix milliseconds in the invariant culture, e.g. one second after the epoch is written
        // as "1000".
        xml.WriteAttributeString("timestamp", logEvent.Timestamp.ToUnixTimeMilliseconds().ToString(CultureInfo.InvariantCulture));
        xml.WriteAttributeString("level", LevelName(logEvent.Level));
        // Without a ThreadId property, this takes the id of the thread running Emit.
        xml.WriteAttributeString("thread", Property(logEvent, "ThreadId") ?? Environment.CurrentManagedThreadId.ToString());
        xml.WriteElementString("log4j", "message", "log4j", logEvent.RenderMessage(_formatProvider));
        xml.WriteStartElement("log4j", "properties", "log4j");
        WriteData(xml, "log4jmachinename", Environment.MachineName);
        WriteData(xml, "log4japp", AppDomain.CurrentDomain.FriendlyName);
        WriteData(xml, "log4net:UserName", Environment.UserName);
        WriteData(xml, "log4net:HostName", Environment.MachineName);
        WriteData(xml, "LogDirectory", Path.GetDirectoryName(Path.GetFullPath(_path)));
        xml.WriteEndElement();
        // A throwable element is written only when the event carries an exception.
        if (logEvent.Exception != null)
        {
          xml.WriteElementString("log4j", "throwable", "log4j", logEvent.Exception.ToString());
        }
        xml.WriteStartElement("log4j", "locationInfo", "log4j");
        // A missing caller property gives empty attributes; class holds only the file name, e.g.
        // "src/Foo.cs" gives "Foo.cs".
        string file = Property(logEvent, "CallerFilePath") ?? "";
        xml.WriteAttributeString("class", Path.GetFileName(file));
        xml.WriteAttributeString("method", Property(logEvent, "CallerMemberName") ?? "");
        xml.WriteAttributeString("file", file);
        xml.WriteAttributeString("line", Property(logEvent, "CallerLineNumber") ?? "");
        xml.WriteEndElement();
        xml.WriteEndElement();
      }
      // The prefix is declared on each fragment by the writer; the readers match names literally,
      // so the declaration is dropped to keep the plain log4j form.
      return builder.ToString().Replace(" xmlns:log4j=\"log4j\"", "") + Environment.NewLine;
    }

    private static void WriteData(XmlWriter xml, string name, string value)
    {
      xml.WriteStartElement("log4j", "data", "log4j");
      xml.WriteAttributeString("name", name);
      // A null value is written as an empty attribute.
      xml.WriteAttributeString("value", value ?? "");
      xml.WriteEndElement();
    }

    private static string Property(LogEvent logEvent, string name)
    {
      if (!logEvent.Properties.TryGetValue(name, out var value)) return null;
      // Scalars give their raw value, so a string comes out as Foo.cs, not Serilog's quoted
      // "Foo.cs"; other property values use Serilog's rendering, and a missing property gives
      // null.
      return value is ScalarValue scalar ? scalar.Value?.ToString() : value.ToString();
    }

    /// <summary>
    /// Fatal, and any level not listed, maps to "FATAL".
    /// </summary>
    private static string LevelName(LogEventLevel level) => level switch
    {
      LogEventLevel.Verbose => "VERBOSE",
      LogEventLevel.Debug => "DEBUG",
      LogEventLevel.Information => "INFO",
      LogEventLevel.Warning => "WARN",
      LogEventLevel.Error => "ERROR",
      _ => "FATAL"
    };

    private void RollIfNeeded()
    {
      var file = new FileInfo(_path);
      bool dayChanged = _rollingStyle == 1 && DateTime.Today != _currentDay;
      // Nothing is done when there is no file yet. Otherwise the file rolls once its length
      // reaches maxFileSize, e.g. with 1048576 a file of 1048576 bytes rolls and one of 1048575
      // does not; with 0, any existing file rolls before each event.
      if (!file.Exists || (file.Length < _maxFileSize && !dayChanged)) return;

      string directory = file.DirectoryName;
      // E.g. path "logs/app.xml" with datePattern "-yyyyMMdd" gives "app-" followed by the eight
      // digits of _currentDay.
      string baseName = Path.GetFileNameWithoutExtension(_path) + _currentDay.ToString(_datePattern, CultureInfo.InvariantCulture);
      int number = 1;
      while (File.Exists(Path.Combine(directory, $"{baseName}.{number}{file.Extension}"))) number++;
      // Moves to the first free number: if .1.xml and .2.xml exist under that base name, the file
      // becomes .3.xml.
      File.Move(_path, Path.Combine(directory, $"{baseName}.{number}{file.Extension}"));
      // Reset after a size roll too, so the next roll is named after today.
      _currentDay = DateTime.Today;

      // Only files named "<name>-*<extension>" are counted, newest first by LastWriteTime, so the
      // limits below cover only rolled files whose date pattern begins with '-'.
      var rolled = Directory.GetFiles(directory, Path.GetFileNameWithoutExtension(_path) + "-*" + file.Extension)
        .Select(f => new FileInfo(f)).OrderByDescending(f => f.LastWriteTime).ToList();
      // Keeps the newest maxSizeRollBackups: with 5 files and 3 backups the two oldest go, and a
      // negative count is treated as 0, which deletes them all.
      foreach (var old in rolled.Skip(Math.Max(_maxSizeRollBackups, 0)))
      {
        old.Delete();
      }
      // Age runs from LastWriteTime: with 7, a rolled file last written more than seven days ago
      // is removed, whatever the backup count.
      if (_maxAgeDays > 0)
      {
        foreach (var old in rolled.Where(f => f.Exists && f.LastWriteTime < DateTime.Now.AddDays(-_maxAgeDays)))
        {
          old.Delete();
        }
      }
    }
  }

  public static class Log4jXmlSinkExtensions
  {
    /// <summary>
    /// Each call builds a new sink with its own lock and day state.
    /// </summary>
    public static LoggerConfiguration Log4jXml(this LoggerSinkConfiguration sinkConfiguration, string path, long maxFileSize, int rollingStyle, string datePattern, int maxAgeDays, int maxSizeRollBackups, IFormatProvider formatProvider)
    {
      return sinkConfiguration.Sink(new Log4jXmlSink(path, maxFileSize, rollingStyle, datePattern, maxAgeDays, maxSizeRollBackups, formatProvider));
    }
  }
}
