using System.Runtime.InteropServices;

namespace Evdanor.Helper.Windows.Helpers
{
  /// <summary>
  /// The rest of LinkHelper: writes a shortcut (.lnk) file through the Windows Script Host shell
  /// (COM "WScript.Shell", Windows only). The hotkey and icon are taken in WSH's text forms, e.g.
  /// "CTRL+SHIFT+F" and "C:\app.exe,0".
  /// </summary>
  public partial class LinkHelper
  {
    public void CreateLink(string fileName, string linkTarget, string linkTargetArgument, string linkWorkingDirectory, string linkDescription, string linkHotKey, string linkIconLocation)
    {
      _log.Info($"CreateLink( fileName: '{fileName}', linkTarget: '{linkTarget}' )");

      Type    shellType = Type.GetTypeFromProgID("WScript.Shell", true);
      dynamic shell     = Activator.CreateInstance(shellType);
      try
      {
        dynamic shortcut = shell.CreateShortcut(fileName);
        shortcut.TargetPath = linkTarget;
        if (linkTargetArgument != null)   shortcut.Arguments        = linkTargetArgument;
        if (linkWorkingDirectory != null) shortcut.WorkingDirectory = linkWorkingDirectory;
        if (linkDescription != null)      shortcut.Description      = linkDescription;
        if (!string.IsNullOrEmpty(linkHotKey))       shortcut.Hotkey       = linkHotKey;
        if (!string.IsNullOrEmpty(linkIconLocation)) shortcut.IconLocation = linkIconLocation;
        shortcut.Save();
      }
      finally
      {
        Marshal.FinalReleaseComObject(shell);
      }
    }
  }
}
