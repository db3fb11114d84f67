/*
 * Reads entries from a Windows event log and copies those that pass source, time and entry-type
 * filters into EventLogHelperEntry objects. ReadLatestApplicationEventLogs fixes the filters to
 * Error entries from three Application-log sources over the last four hours, then hands them to
 * ReadEventLog. ReadEventLog scans the whole log by index. The only shared state is the logger
 * given to the constructor, which ReadEventLog writes to on every call.
 */
using System.Diagnostics;
using Evdanor.Helper.Models;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Windows.Helpers
{
    public class EventLogHelper : IEventLogHelper
    {
        private readonly ILogger _log;

        public EventLogHelper(ILogger logger)
        {
            // A null logger stops construction with a plain Exception, so the methods can log
            // without null checks.
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }    

        public List<EventLogHelperEntry> ReadLatestApplicationEventLogs()
        {
            string logName = "Application";
            string machineName = ".";
            string[] sources = {
                ".NET Runtime",
                "Application Error",
                "Windows Error Reporting",
            };
            // The earlier time (now minus four hours) is passed below as the start bound, with no
            // end bound. Called at 10:00, a .NET Runtime Error at 07:30 is kept and one at 05:59
            // is dropped.
            var dateTimeStart = DateTime.Now;
            var dateTimeEnd = dateTimeStart.AddHours(-4);
            var eventLogEntryTypes = new List<EventLogEntryType>() { EventLogEntryType.Error };

            return ReadEventLog(logName, machineName, sources, dateTimeEnd, new DateTime(), eventLogEntryTypes);
        }

        /// <summary>
        /// A default DateTime (DateTime.MinValue) for either bound means that bound is not applied.
        /// Null sources matches every source, while an empty array matches none. An entry is only
        /// added when eventLogEntryTypes contains its type, so leaving that list null returns an
        /// empty list.
        /// </summary>
        public List<EventLogHelperEntry> ReadEventLog(string logName = "Application", string machineName = ".", string[]? sources = null, DateTime dateTimeStart = new DateTime(), DateTime dateTimeEnd = new DateTime(), List<EventLogEntryType>? eventLogEntryTypes = null)
        {
            _log.Info("ReadEventLog()");

            var eventLogs = new List<EventLogHelperEntry>();

            // "." names the local machine.
            var eventLog = new EventLog(logName, machineName);

            for (int i = 0; i < eventLog.Entries.Count; i++)
            {
                var entry = eventLog.Entries[i];

                if (sources == null || sources.Contains(entry.Source))
                {
                    if (dateTimeStart != new DateTime() && dateTimeEnd != new DateTime() && entry.TimeGenerated < dateTimeStart && entry.TimeGenerated > dateTimeEnd)
                        continue;

                    // Both bounds are inclusive: with a start of 06:00, an entry stamped exactly
                    // 06:00 passes.
                    if (dateTimeStart == new DateTime() || entry.TimeGenerated >= dateTimeStart)
                    {
                        if (dateTimeEnd == new DateTime() || entry.TimeGenerated <= dateTimeEnd)
                        {
                            if (eventLogEntryTypes != null && eventLogEntryTypes.Contains(entry.EntryType))
                            {
                                // EntryType is stored as its enum name text, such as "Error".
                                var eventLogHelperEntry = new EventLogHelperEntry(entry.Category, entry.Message, entry.Source, entry.EntryType.ToString(), entry.MachineName, entry.UserName, entry.TimeGenerated);
                                eventLogs.Add(eventLogHelperEntry);
                            }
                        }
                    }
                }
            }

            return eventLogs;
        }
    }
}
