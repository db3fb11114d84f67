/*
 * Event payload that carries one line of text output from a process.
 */
using System;

namespace Evdanor.Models.Models.Process;

public class ProcessOutputEventArgs : System.EventArgs
{
    public string OutputLine { get; set; }
}
