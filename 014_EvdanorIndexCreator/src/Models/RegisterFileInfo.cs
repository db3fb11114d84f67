using System.Windows.Input;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// A created register PDF as listed after creation: its path, the name shown, whether creating it
/// failed with which message, and the command that opens it.
/// </summary>
public class RegisterFileInfo
{
    public string File { get; }

    public string FileName { get; }

    public bool HasError { get; }

    public string ErrorMessage { get; }

    public ICommand Command { get; set; }

    public RegisterFileInfo(string file, string fileName, bool hasError, string errorMessage)
    {
        File = file;
        FileName = fileName;
        HasError = hasError;
        ErrorMessage = errorMessage;
    }
}
