/*
 * Settings for a link file: name, target with arguments and working directory, description, hot
 * key as a number and as text, and icon location.
 */
namespace Evdanor.Helper.Models;

public class LinkFile
{
    public string? FileName { get; set; }
    public string? LinkTarget { get; set; }
    public string? LinkTargetArgument { get; set; }
    public string? LinkWorkingDirectory { get; set; }
    public string? LinkDescription { get; set; }

    public int LinkHotKey { get; set; }

    public string? LinkHotKeyString { get; set; }

    public string? LinkIconLocation { get; set; }
}
