/*
 * Flags for logger outputs; Default (15) combines every output except File.
 */
using System;

namespace Evdanor.Logging.Models.Enums
{
  [Flags]
  public enum LoggerType
  {
    Serilog = 1,
    Log4Net = 2,
    Console = 4,
    Debug = 8,
    File = 16,
    Default = Serilog | Log4Net | Console | Debug
  }
}
