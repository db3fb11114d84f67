/*
 * Plain record of one event log entry: category, message, source, entry type, machine, user and
 * time of creation. Both constructors only assign properties.
 */
using System;

namespace Evdanor.Helper.Models;

public class EventLogHelperEntry
{
    public string Category { get; set; }
    public string Message { get; set; }
    public string Source { get; set; }
    public string EntryType { get; set; }
    public string MachineName { get; set; }
    public string UserName { get; set; }
    public DateTime TimeGenerated { get; set; }

    public EventLogHelperEntry()
    {
    }

    public EventLogHelperEntry(string category, string message, string source, string entryType, string machineName, string userName, DateTime timeGenerated)
    {
        Category = category;
        Message = message;
        Source = source;
        EntryType = entryType;
        MachineName = machineName;
        UserName = userName;
        TimeGenerated = timeGenerated;
    }

    /// <summary>
    /// Message is not part of this summary, so the output stays one short line even when the
    /// message text is long.
    /// </summary>
    public override string ToString()
    {
        return $"cat: '{Category}', src: '{Source}', entr: '{EntryType}', mach: '{MachineName}', user: '{UserName}', time: '{TimeGenerated}'";
    }
}
