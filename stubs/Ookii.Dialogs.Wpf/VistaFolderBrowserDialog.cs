// Stand-in for Ookii.Dialogs.Wpf.VistaFolderBrowserDialog (Ookii.Dialogs.Wpf package, not served): only the members
// 014 calls, handing on to WPF's Microsoft.Win32.OpenFolderDialog (which always lets the user create folders).

using Microsoft.Win32;

namespace Ookii.Dialogs.Wpf
{
  public class VistaFolderBrowserDialog
  {
    public bool ShowNewFolderButton { get; set; }

    public string SelectedPath { get; set; }

    public bool? ShowDialog()
    {
      var dialog = new OpenFolderDialog { Multiselect = false };
      if (!string.IsNullOrEmpty(SelectedPath))
      {
        dialog.InitialDirectory = SelectedPath;
      }

      bool? result = dialog.ShowDialog();
      if (result == true)
      {
        SelectedPath = dialog.FolderName;
      }

      return result;
    }
  }
}
