/*
 * Reads and writes boolean startup flags stored as DWORD values under a fixed HKEY_LOCAL_MACHINE
 * key. Reads open the 64-bit registry view directly, while writes are sent through
 * EvdanorElevatorHelper as a registry change command.
 */
using Microsoft.Win32;
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging.Interfaces;
using RegistryValueKind = Evdanor.Helper.Models.Enums.RegistryValueKind;
using RegistryView = Evdanor.Helper.Models.Enums.RegistryView;

namespace Evdanor.Helper.Helpers
{
    public static class StartupSettingsRegistry
    {
        private const string RegistryKeyPath = @"SOFTWARE\page one GmbH\evdanor.\StartupSettings";

        /// <summary>
        /// Full form with the hive prefix, used for the elevator command; reads use the relative
        /// RegistryKeyPath instead.
        /// </summary>
        private static readonly string RegistryKeyFullPath = $"HKEY_LOCAL_MACHINE\\{RegistryKeyPath}";

        public static bool GetBool(string name, bool defaultValue = false)
        {
            try
            {
                using var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, Microsoft.Win32.RegistryView.Registry64);
                using var key = baseKey.OpenSubKey(RegistryKeyPath);

                var value = key?.GetValue(name);

                // Only integer values count, with any non-zero value meaning true; a missing key
                // or value, another value type or any exception yields defaultValue.
                if (value is int intValue)
                    return intValue != 0;

                return defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        public static void SetBool(string name, bool value, ILogger log = null)
        {
            try
            {
                EvdanorElevatorHelper evdanorElevatorHelper = new(log);

                // The flag is sent as the text "1" or "0" with kind DWord in the 64-bit view.
                evdanorElevatorHelper.ModifyRegistryWithElevator(RegistryModifyMode.Change, RegistryKeyFullPath, name, value ? "1" : "0", RegistryValueKind.DWord, RegistryView.Registry64);
            }
            catch (Exception ex)
            {
                // Without a logger the helper constructor throws, this catch ends the call, and
                // nothing is written or logged.
                log?.Warn($"StartupSettingsRegistry.SetBool({name}) failed: {ex.Message}");
            }
        }
    }
}
