/*
 * Reads a log file of log4j-style XML events and turns log4j:event elements into numbered
 * Log4NetLogEntry objects. ParseFile fills two public collections, clearing both first, and both
 * hold the same entry objects. ParseFileAsync instead builds and returns a fresh list and leaves
 * those collections untouched. Both methods read the whole file into memory, wrap it in a root
 * element and walk it with an XmlTextReader, taking the event's attributes and then its child
 * elements. Errors are logged, not thrown, so a partly parsed file yields the entries read before
 * the failure.
 */
using System.Collections.Generic;
using Evdanor.Helper.Interfaces.Logs;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Models.Logs;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading.Tasks;
using System.Xml;


namespace Evdanor.Helper.Helpers.Logs;

public class Log4NetParser : ILog4NetParser
{
    private readonly ILogger _log;

    /// <summary>
    /// Backing list for LoggerViewEntries; ParseFile clears and fills whatever list is assigned
    /// here.
    /// </summary>
    private List<Log4NetLogEntry> _loggerViewEntries = new List<Log4NetLogEntry>();
    public List<Log4NetLogEntry> LoggerViewEntries
    {
        get => _loggerViewEntries;
        set => _loggerViewEntries = value;
    }
    /// <summary>
    /// Receives the same entries as LoggerViewEntries, in the same order, so bound views see each
    /// entry as it is added.
    /// </summary>
    public ObservableCollection<Log4NetLogEntry> Log4NetLogEntries { get; set; } = new ObservableCollection<Log4NetLogEntry>();

    public Log4NetParser(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public void ParseFile(string logFile)
    {
        LoggerViewEntries.Clear();
        Log4NetLogEntries.Clear();

        // Unix epoch; event timestamps are milliseconds since this instant.
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Entry numbers start at 1 and rise by one per event.
        int item = 1;

        // FileShare.ReadWrite lets the file be read while another process still has it open for
        // writing.
        try
        {
            // lade gesamten inhalt
            var logFileStream = new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
            var streamReader = new StreamReader(logFileStream);
            // The file holds sibling event elements with no single root, which the XML reader
            // would reject as multiple roots. The added <root> wrapper makes it one document.
            var sStream = "<root>" + streamReader.ReadToEnd() + "</root>";
            streamReader.Close();
            logFileStream.Close();

            // parse 
            var log4JReader = new StringReader(sStream);
            var xmlTextReader = new XmlTextReader(log4JReader);
            // With namespace handling off, the undeclared log4j: prefix is accepted and kept as
            // part of the element names.
            xmlTextReader.Namespaces = false;

            while (xmlTextReader.Read())
            {
                if (xmlTextReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlTextReader.Name == "log4j:event")
                    {
                        var entry = new Log4NetLogEntry { Item = item };

                        // time
                        var timestamp = Convert.ToDouble(xmlTextReader.GetAttribute("timestamp"));
                        entry.TimeStamp = dt.AddMilliseconds(timestamp).ToLocalTime();

                        entry.Thread = xmlTextReader.GetAttribute("thread");
                        entry.Logger = xmlTextReader.GetAttribute("logger");

                        // Matching ignores case, so "INFO" and "info" both parse. An unknown level
                        // leaves Level at its default.
                        if (Enum.TryParse(xmlTextReader.GetAttribute("level"), true, out LogLevel logLevel))
                        {
                            entry.Level = logLevel;
                        }

                        // Reads the event's child nodes. The next node named log4j:event, normally
                        // this event's end tag, ends the loop.
                        while (xmlTextReader.Read())
                        {
                            if (xmlTextReader.Name == "log4j:event")
                                break;

                            switch (xmlTextReader.Name)
                            {
                                case "log4j:message":
                                    // ReadString returns the element's text content, here the
                                    // message body.
                                    entry.Message = xmlTextReader.ReadString();
                                    break;
                                case "log4j:data":
                                    // Only the five known data names are copied; other data
                                    // elements are ignored.
                                    switch (xmlTextReader.GetAttribute("name"))
                                    {
                                        case "log4jmachinename":
                                            entry.MachineName = xmlTextReader.GetAttribute("value");
                                            break;
                                        case "log4net:HostName":
                                            entry.HostName = xmlTextReader.GetAttribute("value");
                                            break;
                                        case "log4net:UserName":
                                            entry.UserName = xmlTextReader.GetAttribute("value");
                                            break;
                                        case "log4japp":
                                            entry.App = xmlTextReader.GetAttribute("value");
                                            break;
                                        case "LogDirectory":
                                            entry.LogDirectory = xmlTextReader.GetAttribute("value");
                                            break;
                                    }
                                    break;
                                case "log4j:throwable":
                                    entry.Throwable = xmlTextReader.ReadString();
                                    break;
                                case "log4j:locationInfo":
                                    entry.Class = xmlTextReader.GetAttribute("class");
                                    entry.Method = xmlTextReader.GetAttribute("method");
                                    entry.File = xmlTextReader.GetAttribute("file");
                                    entry.Line = xmlTextReader.GetAttribute("line");
                                    break;
                            }
                        }
                        // Both collections get the same instance, so a change to one entry shows
                        // in both.
                        LoggerViewEntries.Add(entry);
                        Log4NetLogEntries.Add(entry);
                        item++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Entries parsed before the failure stay in the collections.
            _log.Exception(ex);
        }
    }

    /// <summary>
    /// Parses the same way as ParseFile, but passes child elements through ParseXmlTags and returns
    /// the entries in a new list. On failure the list holds what was read so far, or is empty.
    /// </summary>
    public async Task<List<Log4NetLogEntry>> ParseFileAsync(string logFile)
    {
        _log.Info($"ParseFileAsync( logFile: '{logFile}' )");
        var logEntries = new List<Log4NetLogEntry>();

        var dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        int iIndex = 1;

        try
        {
            // lade gesamten Inhalt
            var oFileStream = new FileStream(logFile, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite);
            var oStreamReader = new StreamReader(oFileStream);
            // Only the file read is awaited; the XML walk below runs synchronously.
            var sStream = "<root>" + (await oStreamReader.ReadToEndAsync()) + "</root>";

            oStreamReader.Close();
            oFileStream.Close();

            // parse 
            var oLog4JStringReader = new StringReader(sStream);
            var oXmlTextReader = new XmlTextReader(oLog4JStringReader);
            oXmlTextReader.Namespaces = false;

            while (oXmlTextReader.Read())
            {
                if (oXmlTextReader.NodeType == XmlNodeType.Element)
                {
                    if (oXmlTextReader.Name == "log4j:event")
                    {
                        var item = new Log4NetLogEntry();
                        item.Item = iIndex;

                        // time
                        var nTimestamp = Convert.ToDouble(oXmlTextReader.GetAttribute("timestamp"));
                        item.TimeStamp = dt.AddMilliseconds(nTimestamp).ToLocalTime();

                        item.Thread = oXmlTextReader.GetAttribute("thread");
                        item.Logger = oXmlTextReader.GetAttribute("logger");

                        if (Enum.TryParse(oXmlTextReader.GetAttribute("level"), true, out LogLevel logLevel))
                        {
                            item.Level = logLevel;
                        }

                        while (oXmlTextReader.Read())
                        {
                            if (oXmlTextReader.Name == "log4j:event")
                                break;

                            ParseXmlTags(oXmlTextReader, item);
                        }
                        logEntries.Add(item);
                        iIndex++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
        }
        return logEntries;
    }

    /// <summary>
    /// Fills one entry field from the reader's current node, and is called once per node inside an
    /// event. Nodes with other names, including end tags and text nodes, are ignored.
    /// </summary>
    private void ParseXmlTags(XmlTextReader oXmlTextReader, Log4NetLogEntry logEntry)
    {
        switch (oXmlTextReader.Name)
        {
            case "log4j:message":
                logEntry.Message = oXmlTextReader.ReadString();
                break;
            case "log4j:data":
                switch (oXmlTextReader.GetAttribute("name"))
                {
                    case "log4jmachinename":
                        logEntry.MachineName = oXmlTextReader.GetAttribute("value");
                        break;
                    case "log4net:HostName":
                        logEntry.HostName = oXmlTextReader.GetAttribute("value");
                        break;
                    case "log4net:UserName":
                        logEntry.UserName = oXmlTextReader.GetAttribute("value");
                        break;
                    case "log4japp":
                        logEntry.App = oXmlTextReader.GetAttribute("value");
                        break;
                    case "LogDirectory":
                        logEntry.LogDirectory = oXmlTextReader.GetAttribute("value");
                        break;
                }
                break;
            case "log4j:throwable":
                logEntry.Throwable = oXmlTextReader.ReadString();
                break;
            case "log4j:locationInfo":
                logEntry.Class = oXmlTextReader.GetAttribute("class");
                logEntry.Method = oXmlTextReader.GetAttribute("method");
                logEntry.File = oXmlTextReader.GetAttribute("file");
                logEntry.Line = oXmlTextReader.GetAttribute("line");
                break;
        }
    }
}
