/*
 * Reports whether a Shell Icons subkey exists under the Explorer key in the 64-bit view of
 * HKEY_LOCAL_MACHINE.
 */
using Microsoft.Win32;

namespace Evdanor.Helper.Helpers
{
    public class ShortcutHelper
    {
        public bool ShellIconsRegistered()
        {
            using (RegistryKey rk = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer"))
            {
                foreach (string subkey in rk.GetSubKeyNames())
                {
                    // The name comparison is exact and case-sensitive.
                    if (subkey == "Shell Icons")
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
