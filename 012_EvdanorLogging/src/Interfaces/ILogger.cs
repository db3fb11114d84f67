/*
 * Logging contract in which each method takes a message plus the caller's file path, member name
 * and line number. For most methods the compiler fills those three from the call site through the
 * Caller attributes, so callers pass only the message; passing them explicitly overrides that.
 * Severity follows from the method chosen, except for Twain, FileProcessing and
 * DocumentProcessing, which take a LogLevel.
 */
using System;
using System.Runtime.CompilerServices;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Logging.Interfaces
{
  public interface ILogger
  {
    /// <summary>
    /// A flags value, so it can hold several VerbosityLevel bits at once.
    /// </summary>
    VerbosityLevel VerbosityLevel { get; }

    /// <summary>
    /// The message defaults to an empty string, so Info() can be called with no arguments.
    /// </summary>
    void Info(string message = "", [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Debug(string message, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Debug(string message, VerbosityLevel verbosityLevel, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Warn(string message, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Error(string message, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Fatal(string message, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Exception(Exception exception, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    /// <summary>
    /// Verbosity defaults to V1, the lowest non-zero bit.
    /// </summary>
    void Verbose(string message, VerbosityLevel verbosity = VerbosityLevel.V1, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    /// <summary>
    /// Takes the outcome of an operation as a bool, next to an optional message.
    /// </summary>
    void Result(bool result, string message = "", [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    void Twain(string message, LogLevel logLevel = LogLevel.Debug, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null, [CallerLineNumber] int callerLineNumber = 0);
    /// <summary>
    /// These two methods carry no Caller attributes, so file, member and line stay null, null and 0
    /// unless the caller passes them.
    /// </summary>
    void FileProcessing(string message, LogLevel logLevel = LogLevel.Debug, string callerFilePath = null, string callerMemberName = null, int callerLineNumber = 0);
    void DocumentProcessing(string message, LogLevel logLevel = LogLevel.Debug, string callerFilePath = null, string callerMemberName = null, int callerLineNumber = 0);
  }
}
