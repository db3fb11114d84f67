/*
 * Runs PowerShell work in two ways: in-process through a `PowerShell` runspace (`RunScript`,
 * `RunCommand`, `RunCommandToJson`), or by starting the external `powershell.exe` given by
 * `PowershellExe` (`RunElevated`, `RunElevatedShell`, `RunElevatedAsync`). The in-process methods
 * turn each result object into a string or deserialize the whole result set as JSON. The external
 * methods either read the child's stdout and stderr pipes, or have PowerShell redirect its output
 * into a temp file that is read back through `_fileWrapper`. Every method logs its input and
 * catches all exceptions, reporting failure through its return value instead of throwing.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Management.Automation;
using Microsoft.PowerShell.Commands;
using Newtonsoft.Json;
using Evdanor.Helper.Windows.Interfaces;
using Evdanor.Helper.Windows.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Interfaces.Wrapper;

namespace Evdanor.Helper.Windows.Helpers;

public class PowerShellHelper : IPowerShellHelper
{
    /// <summary>
    /// Fixed path to the 32-bit Windows PowerShell under SysWOW64, used as the executable by all
    /// three external-process methods.
    /// </summary>
    public static readonly string PowershellExe = @"C:\Windows\SysWOW64\WindowsPowerShell\v1.0\powershell.exe";
    
    private readonly ILogger _log;
    /// <summary>
    /// Not readonly because `InitDependencies` may assign it after the constructor has checked its
    /// arguments.
    /// </summary>
    private IFileWrapper _fileWrapper;

    /// <summary>
    /// When not `Undefined`, `RunElevatedShell` prepends `-WindowStyle` with this enum member's
    /// name to the arguments; the other methods do not read it.
    /// </summary>
    public PowerShellWindowStyle PowerShellWindowStyle { get; set; }
    
    /// <summary>
    /// The logger is required; without a file wrapper argument, `InitDependencies` falls back to a
    /// new `FileWrapper`.
    /// </summary>
    public PowerShellHelper( ILogger logger )
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");

        InitDependencies();
    }

    public PowerShellHelper( ILogger logger, IFileWrapper fileWrapper )
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");

        InitDependencies();
    }

    /// <summary>
    /// Called last by both constructors, so `_fileWrapper` is never null once construction
    /// succeeds.
    /// </summary>
    private void InitDependencies()
    {
        if (_fileWrapper == null)
        {
            _fileWrapper = new FileWrapper();
        }
    }

    /// <summary>
    /// The text is run as a script in a fresh runspace, and each result's `BaseObject.ToString()`
    /// becomes one output line. Returns false and logs on any exception; output may then still hold
    /// lines added before the failure.
    /// </summary>
    public bool RunScript( string psCommand, out List<string> output )
    {
        _log.Info($"RunScript( psCommand: '{psCommand}' )");
        output = new List<string>();

        try
        {
            Collection<PSObject> results;
            // `Invoke` has already filled the collection, so disposing the runspace before the
            // loop does not lose results.
            using ( PowerShell ps = PowerShell.Create() )
            {
                ps.AddScript(psCommand);
                results = ps.Invoke();
            }
            
            foreach( var psObject in results )
            {
                output.Add( psObject.BaseObject.ToString() ); 
            }
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Like `RunScript`, but runs one command with named parameters. Every parameter value is
    /// passed as a string, and each dictionary key is the parameter name.
    /// </summary>
    public bool RunCommand( string psCommand, Dictionary<string, string> psParameters, out List<string> output )
    {
        _log.Info($"RunCommand( psCommand: '{psCommand}', psParameters: '{psParameters}' )");
        output = new List<string>();

        try
        {
            Collection<PSObject> results;
            using ( PowerShell ps = PowerShell.Create() )
            {
                results = ps.AddCommand(psCommand)
                    .AddParameters(psParameters)
                    .Invoke();
            }

            foreach( var psObject in results )
            {
                output.Add( psObject.BaseObject.ToString() ); 
            }
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Output starts as a new `T`, so a caller still gets that empty instance when the command or
    /// deserialization throws.
    /// </summary>
    public bool RunCommandToJson<T>( string psCommand, Dictionary<string, string> psParameters, out T output ) where T : class, new()
    {
        _log.Info($"RunCommand( psCommand: '{psCommand}', psParameters: '{psParameters}' )");
        output = new T();

        try
        {
            Collection<PSObject> results;
            using ( PowerShell ps = PowerShell.Create() )
            {
                results = ps.AddCommand(psCommand)
                    .AddParameters(psParameters)
                    .Invoke();
            }

            // Converts with a maximum depth of 12, enums as numbers and uncompressed output; `T`
            // must match the JSON produced from the whole result collection.
            JsonObject.ConvertToJsonContext ctx = new JsonObject.ConvertToJsonContext(12, false, false);
            var json = JsonObject.ConvertToJson(results, ref ctx );

            output = JsonConvert.DeserializeObject<T>(json);
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the external PowerShell with `script` as its raw command line and captures both
    /// streams. Returns true only when the process started and wrote no stderr lines; a nonzero
    /// exit code alone does not make it false.
    /// </summary>
    public bool RunElevated( string script, out List<string> output, out List<string> errors )
    {
        _log.Info($"{nameof(RunElevated)}( script: '{PowershellExe} {script}' )");
        output = new List<string>();
        errors = new List<string>();
        
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = PowershellExe,
                Verb = "runas",
                Arguments = script,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };

            var process = Process.Start(startInfo);
            if( process == null )
            {
                // return with false
                return false;
            }
            
            // Stderr is drained on a pool thread while this thread reads stdout, so neither pipe
            // can fill up and stall the child process.
            var errorTask = Task.Run(() =>
            {
                var lines = new List<string>();
                while( !process.StandardError.EndOfStream)
                {
                    lines.Add( process.StandardError.ReadLine() );
                }
                return lines;
            });
            
            while( !process.StandardOutput.EndOfStream)
            {
                output.Add( process.StandardOutput.ReadLine() );
            }

            // Blocks until the stderr reader reaches the end of its stream.
            errors.AddRange( errorTask.Result );

            process.WaitForExit();

            return errors.Count == 0;
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return false;
        }
    }

    public int RunElevatedShell(string script, string tempFolder, out List<string> output)
    {
        _log.Info($"{nameof(RunElevatedShell)}( script: '{PowershellExe} {script}' )");
        output = new List<string>();
        
        try
        {
            if (PowerShellWindowStyle != PowerShellWindowStyle.Undefined)
            {
                // Example: with `Hidden` the arguments become "-WindowStyle Hidden <script>".
                script = $"-WindowStyle {PowerShellWindowStyle} {script}";
            }

            // build temp powershell filename for output
            var tempPowerShellFileName = Path.Combine(tempFolder, $"temp-powershell-output-{Guid.NewGuid()}.txt");

            // Check if file exists with its full path    
            if (_fileWrapper.Exists(tempPowerShellFileName))
            {
                // If file found, delete it    
                _fileWrapper.Delete(tempPowerShellFileName);
            }

            // With shell execute the streams cannot be redirected by this process, so PowerShell
            // itself writes the output to the single-quoted temp path. A GUID in the name keeps
            // parallel calls from sharing a file.
            script += $" > '{tempPowerShellFileName}'";
            
            _log.Debug($"script/arguments: '{PowershellExe} {script}'");
            
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = PowershellExe,
                Verb = "runas",
                Arguments = script,
                UseShellExecute = true,
                CreateNoWindow = true
            };

            var process = Process.Start(startInfo);
            if( process == null )
            {
                // return with -1
                return -1;
            }
            
            // Waits without a timeout; the temp file is only complete once the process has exited.
            process.WaitForExit();

            // read temp output file
            if (_fileWrapper.Exists(tempPowerShellFileName))
            {
                // The file is deleted after reading. If it is missing, output stays empty and only
                // a warning is logged.
                output = _fileWrapper.ReadAllLines(tempPowerShellFileName).ToList();
                // delete the powershell out temp file
                _fileWrapper.Delete(tempPowerShellFileName);
            }
            else
            {
                _log.Warn("PowerShell temp file not found: '" + tempPowerShellFileName + "'");
            }

            _log.Debug($"PowerShell exit code: {process.ExitCode}");
            return process.ExitCode;
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return -1;
        }
    }

    /// <summary>
    /// Returns (true if any stderr line was read, all lines) with the stderr lines appended after
    /// the stdout lines. Returns (false, lines so far) when the process fails to start or an
    /// exception occurs.
    /// </summary>
    public async Task<(bool, List<string>)> RunElevatedAsync( string script )
    {
        _log.Info($"RunElevatedAsync( script: '{PowershellExe} {script}' )");
        List<string> output = new List<string>();
        var error = false;
        
        try
        {
            ProcessStartInfo startInfo = new ProcessStartInfo()
            {
                FileName = PowershellExe,
                Verb = "runas",
                Arguments = script,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            var process = Process.Start(startInfo);
            if( process == null )
            {
                // return with false
                return (false, output);
            }
            
            // Uses the same concurrent drain of both pipes as `RunElevated`, here with
            // asynchronous reads.
            var errorTask = Task.Run(async () =>
            {
                var lines = new List<string>();
                while( !process.StandardError.EndOfStream)
                {
                    lines.Add( await process.StandardError.ReadLineAsync() );
                }
                return lines;
            });

            while( !process.StandardOutput.EndOfStream)
            {
                output.Add( await process.StandardOutput.ReadLineAsync() );
            }

            foreach( var line in await errorTask )
            {
                error = true;
                output.Add( line );
            }

            // This synchronous wait blocks the calling thread, but it only runs after both streams
            // have ended.
            process.WaitForExit();

            return (error, output);
        }
        catch( Exception e )
        {
            _log.Exception(e);
            return (false, output);
        }
    }
}
