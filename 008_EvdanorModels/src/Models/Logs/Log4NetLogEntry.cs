/*
 * Flat record for one log4net entry. Every string property starts as an empty string rather than
 * null, so consumers can read them without null checks.
 */
using System;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Models.Models.Logs;

public class Log4NetLogEntry
{
    public int Item { get; set; }
    /// <summary>
    /// The default is 1970-01-01 with DateTimeKind.Unspecified.
    /// </summary>
    public DateTime TimeStamp { get; set; } = new(1970, 1, 1);
    public string Thread { get; set; } = string.Empty;
    public LogLevel Level { get; set; }
    public string Message { get; set; } = string.Empty;
    public string MachineName { get; set; } = string.Empty;
    public string UserName { get; set; } = string.Empty;
    public string HostName { get; set; } = string.Empty;
    public string App { get; set; } = string.Empty;
    public string Throwable { get; set; } = string.Empty;
    public string Class { get; set; } = string.Empty;
    public string Method { get; set; } = string.Empty;
    public string File { get; set; } = string.Empty;
    public string Line { get; set; } = string.Empty;
    public string Logger { get; set; } = string.Empty;
    public string LogDirectory { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
}
