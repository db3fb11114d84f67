/*
 * A flags enum in which each category has its own bit, so values combine with |; LogAll sets all
 * twelve bits (4095), and None clears them.
 */
using System;

namespace Evdanor.Logging.Models.Enums
{
  [Flags]
  public enum LogCategory
  {
    None = 0,
    Default = 1,
    Device = 2,
    Process = 4,
    Api = 8,
    Ki = 16,
    Ldap = 32,
    GraceMode = 64,
    Memory = 128,
    Twain = 256,
    FileProcessing = 512,
    DocumentProcessing = 1024,
    Time = 2048,
    LogAll = Default | Device | Process | Api | Ki | Ldap | GraceMode | Memory | Twain | FileProcessing | DocumentProcessing | Time
  }
}
