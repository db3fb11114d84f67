/*
 * A flags enum with one bit per severity; Warning is an alias of Warn (8), and All equals 255.
 */
using System;

namespace Evdanor.Logging.Models.Enums
{
  [Flags]
  public enum LogLevel
  {
    None = 0,
    Verbose = 1,
    Debug = 2,
    Info = 4,
    Warn = 8,
    Warning = Warn,
    Success = 16,
    Error = 32,
    Fatal = 64,
    Exception = 128,
    All = Verbose | Debug | Info | Warn | Success | Error | Fatal | Exception
  }
}
