/*
 * A flags enum that gives each verbosity level its own bit, from V1 (1) to All (1 << 18 = 262144);
 * All is a bit of its own, not the union of the others.
 */
using System;

namespace Evdanor.Logging.Models.Enums
{
  [Flags]
  public enum VerbosityLevel
  {
    None = 0,
    V1 = 1 << 0,
    Low = 1 << 1,
    Medium = 1 << 2,
    Normal = 1 << 3,
    High = 1 << 4,
    Detailed = 1 << 5,
    Extended = 1 << 6,
    Full = 1 << 7,
    Trace = 1 << 8,
    Debug = 1 << 9,
    DEBUG = 1 << 10,
    Debug5 = 1 << 11,
    Helper = 1 << 12,
    Informative = 1 << 13,
    information = 1 << 14,
    Level1 = 1 << 15,
    Level4 = 1 << 16,
    Verbose = 1 << 17,
    All = 1 << 18
  }
}
