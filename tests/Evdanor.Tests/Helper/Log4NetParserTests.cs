/*
 * Writes two entries with the logger, then parses the XML log file it produced. The file is parsed
 * once synchronously into the parser's list and once asynchronously into a returned list. The
 * using block disposes the first logger before parsing, so the file is complete.
 */
using Evdanor.Helper.Helpers.Logs;
using Evdanor.Helper.Interfaces.Logs;
using Evdanor.Logging;
using Evdanor.Logging.Models.Enums;
using Xunit;

namespace Evdanor.Tests.Helper;

public class Log4NetParserTests
{
  [Fact]
  public async Task ReadsTheLog4jXmlLogWrittenByTheLogger()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    using (var log = new Logger(directory, "Evdanor.IndexCreator"))
    {
      log.Info("started");
      log.Error("broken");
    }

    using var parserLog = new Logger(Directory.CreateTempSubdirectory().FullName, "parser");
    ILog4NetParser parser = new Log4NetParser(parserLog);
    // The logger names its XML file after the name given at construction.
    string xmlLog = Path.Combine(directory, "Evdanor.IndexCreator.xml");
    parser.ParseFile(xmlLog);

    Assert.Equal(2, parser.Log4NetLogEntries.Count);
    Assert.Equal(LogLevel.Info, parser.Log4NetLogEntries[0].Level);
    // EndsWith is used because the parsed message may carry more before the logged text.
    Assert.EndsWith("started", parser.Log4NetLogEntries[0].Message);
    Assert.Equal(LogLevel.Error, parser.Log4NetLogEntries[1].Level);
    // Item numbers follow file order, starting at 1.
    Assert.Equal(2, parser.Log4NetLogEntries[1].Item);
    // Timestamps come from the log, so they fall on today.
    Assert.Equal(DateTime.Today, parser.Log4NetLogEntries[1].TimeStamp.Date);

    var entries = await parser.ParseFileAsync(xmlLog);
    Assert.Equal(2, entries.Count);
    // The async parse returns its own list with the same two entries in the same order.
    Assert.EndsWith("broken", entries[1].Message);
  }
}
