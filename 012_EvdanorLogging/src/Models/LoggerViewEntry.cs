/*
 * One row of a log view, with one field for each item Log4jXmlSink writes per event: logger,
 * timestamp, level, thread, message, the data properties, throwable and locationInfo; Line is kept
 * as text.
 */
using System;

namespace Evdanor.Logging.Models
{
  public class LoggerViewEntry
  {
    public int Item { get; set; }
    public DateTime TimeStamp { get; set; }
    public string Thread { get; set; }
    public string Logger { get; set; }
    public string Level { get; set; }
    public string Message { get; set; }
    public string MachineName { get; set; }
    public string HostName { get; set; }
    public string UserName { get; set; }
    public string App { get; set; }
    public string LogDirectory { get; set; }
    public string Throwable { get; set; }
    public string Class { get; set; }
    public string Method { get; set; }
    public string File { get; set; }
    public string Line { get; set; }
  }
}
