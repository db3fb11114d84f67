/*
 * Holds log entries in an observable collection and parses a log4net file either synchronously or
 * asynchronously, the latter returning the entries as a list.
 */
using Evdanor.Models.Models.Logs;
using System.Collections.ObjectModel;

namespace Evdanor.Helper.Interfaces.Logs
{
    public interface ILog4NetParser
    {
        ObservableCollection<Log4NetLogEntry> Log4NetLogEntries { get; set; }

        public void ParseFile(string logFile);

        public Task<List<Log4NetLogEntry>> ParseFileAsync(string logFile);
    }
}
