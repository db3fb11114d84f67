/*
 * Contract for reading Windows event log entries, either the latest application entries or a query
 * filtered by log, machine, sources, time range and entry types.
 */
using Evdanor.Helper.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Evdanor.Helper.Windows.Interfaces
{
    public interface IEventLogHelper
    {
        List<EventLogHelperEntry> ReadLatestApplicationEventLogs();

        /// <summary>
        /// An omitted start or end date arrives as new DateTime(), which equals DateTime.MinValue.
        /// </summary>
        List<EventLogHelperEntry> ReadEventLog(string logName = "Application", string machineName = ".", string[] sources = null,
            DateTime dateTimeStart = new DateTime(), DateTime dateTimeEnd = new DateTime(), List<EventLogEntryType> eventLogEntryTypes = null);
    }
}
