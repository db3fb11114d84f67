/*
 * Checks the files Logger writes. The default logger writes a text .log file and a log4j XML event
 * file, and leaves a copy of the XML under Archiv. A logger created with LoggerType.Serilog
 * filters entries by LogLevel flags, VerbosityLevel and LogCategory, and writes no XML file.
 */
using System.Xml;
using Evdanor.Logging;
using Evdanor.Logging.Models.Enums;
using Xunit;

namespace Evdanor.Tests.Logging;

public class LoggerTests
{
  [Fact]
  public void ProgramLogWritesTextAndLog4jXmlFiles()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    // The files are read only after the using block has disposed the logger.
    using (var log = new Logger(directory, "Evdanor.IndexCreator"))
    {
      log.Info("started");
      log.Error("broken");
      log.Exception(new InvalidOperationException("boom"));
      // Result(false) appears in the text as "[RESULT]  FAILED", with two spaces.
      log.Result(false);
      // A Detailed verbose entry stays out of the file under the default settings.
      log.Verbose("hidden", verbosity: VerbosityLevel.Detailed);
    }

    string text = File.ReadAllText(Path.Combine(directory, "Evdanor.IndexCreator.log"));
    Assert.Contains("started", text);
    Assert.Contains("[RESULT]  FAILED", text);
    Assert.DoesNotContain("hidden", text);

    var document = new XmlDocument();
    // The XML file holds sibling log4j events with no root element and no namespace declaration,
    // so it is wrapped in a root that declares the log4j prefix before parsing.
    document.LoadXml("<root xmlns:log4j=\"log4j\">" + File.ReadAllText(Path.Combine(directory, "Evdanor.IndexCreator.xml")) + "</root>");
    var events = document.DocumentElement.ChildNodes.Cast<XmlElement>().ToList();
    // Four events in call order: Exception is logged as FATAL, Result(false) as ERROR, and the
    // Verbose call writes no event.
    Assert.Equal(new[] { "INFO", "ERROR", "FATAL", "ERROR" }, events.Select(e => e.GetAttribute("level")));
    Assert.Contains("broken", events[1].InnerText);
    Assert.Contains("InvalidOperationException", events[2].InnerText);
    Assert.True(File.Exists(Path.Combine(directory, "Archiv", "Evdanor.IndexCreator.xml")));
  }

  [Fact]
  public void LevelAndVerbosityFlagsFilterEntries()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using (var log = new Logger(LoggerType.Serilog, directory, "filtered"))
    {
      // The level is a set of flags; Error and Debug are included, Info is not.
      log.LogLevel = LogLevel.Error | LogLevel.Debug;
      log.VerbosityLevel = VerbosityLevel.Detailed;
      log.Info("info dropped");
      log.Error("error kept");
      // An entry at the configured Detailed verbosity is kept with a "[Detailed]" prefix, while
      // the Trace entry is dropped.
      log.Verbose("detail kept", VerbosityLevel.Detailed);
      log.Verbose("trace dropped", VerbosityLevel.Trace);
      // A Twain entry is dropped until LogCategory includes Twain, and after that it is written
      // with a "*[TWAIN]" prefix.
      log.Twain("twain dropped");
      log.LogCategory = LogCategory.Twain;
      log.Twain("twain kept");
    }

    string text = File.ReadAllText(Path.Combine(directory, "filtered.log"));
    Assert.DoesNotContain("info dropped", text);
    Assert.Contains("error kept", text);
    Assert.Contains("[Detailed] detail kept", text);
    Assert.DoesNotContain("trace dropped", text);
    Assert.DoesNotContain("twain dropped", text);
    Assert.Contains("*[TWAIN] twain kept", text);
    // The Serilog-typed logger writes only the text file.
    Assert.False(File.Exists(Path.Combine(directory, "filtered.xml")));
  }
}
