/*
 * Reads, writes and deletes Windows registry values and subkeys through Microsoft.Win32, in two
 * styles: methods taking one full key name whose text picks the hive, and methods taking hive,
 * subkey path and view as separate arguments. Before each registry call, TryConvertEnum turns the
 * project's own value-kind, hive and view enums into their Win32 counterparts, each call passing a
 * fallback value. Each Try-prefixed method wraps a throwing counterpart, logs caught exceptions
 * through the injected logger and reports failure as false. The hive/path methods catch and log
 * inside themselves instead of throwing.
 */
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Converters;
using Evdanor.Helper.Models.Enums;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using System;
using System.Linq;
using Enums = Evdanor.Helper.Models.Enums;

namespace Evdanor.Helper.Helpers
{
    public class RegistryHelper : IRegistryHelper
    {
        #region Variables
        private readonly ILogger _log;
        
        #endregion
        public RegistryHelper(ILogger logger)
        {
            // A null logger fails construction with a plain Exception, so the catch blocks below
            // can call _log without a null check.
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Registry.GetValue returns null when the key is missing and defaultValue when only the
        /// value is missing, so true means "no exception", not "value found"; registryValue can
        /// still be null.
        /// </summary>
        public bool TryGetRegistryValue(string registryKeyName, string registryValueName, object defaultValue, out object registryValue)
        {
            registryValue = null;
            try
            {
                // A key name not starting with a valid root such as HKEY_CURRENT_USER makes
                // GetValue throw ArgumentException, which lands in the catch below and yields
                // false.
                registryValue = Microsoft.Win32.Registry.GetValue(registryKeyName, registryValueName, defaultValue);
            }
            catch(Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
            return true;

        }

        public bool TryGetRegistryValue<T>(string registryKeyName, string registryValueName, T defaultValue, out T registryValue)
        {
            // Stays default(T) when the key does not exist, because GetValue then returns null and
            // the conversion below is skipped; the method still returns true.
            registryValue = default(T);
            try
            {
                var result = Microsoft.Win32.Registry.GetValue(registryKeyName, registryValueName, defaultValue);
                if (result != null)
                {
                    // The raw value goes through its string form and a TypeConverter, e.g. a DWORD
                    // 5 becomes "5" and then int 5; a string that T's converter cannot parse
                    // throws, is logged and gives false.
                    registryValue = ConvertToType(result.ToString(), default(T));
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns defaultValue for a null or empty string, otherwise converts with
        /// Convert.ChangeType, which throws for strings T cannot take.
        /// </summary>
        private T SafeConvert<T>(string s, T defaultValue)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultValue;
            }
            return (T)Convert.ChangeType(s, typeof(T));
        }

        /// <summary>
        /// Like SafeConvert, but it parses with the TypeDescriptor converter for T, which also
        /// covers types such as enums that Convert.ChangeType does not handle.
        /// </summary>
        private T ConvertToType<T>(string s, T defaultValue)
        {
            if (string.IsNullOrEmpty(s))
            {
                return defaultValue;
            }
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(T));
            return (T)converter.ConvertFrom(s);
        }

        public void SetRegistryKey(string registryKeyName, string registryValueName, object value)
        {
            // Registry.SetValue creates the key if it is missing and infers the value kind from
            // the runtime type of value.
            Microsoft.Win32.Registry.SetValue(registryKeyName, registryValueName, value);
        }

        public void SetRegistryKey(string registryKeyName, string registryValueName, object value, Enums.RegistryValueKind registryValueKind)
        {
            // Unknown is the fallback passed for the kind mapping, so an unmappable project kind
            // reaches SetValue as RegistryValueKind.Unknown.
            var k = registryValueKind.TryConvertEnum<RegistryValueKind, Microsoft.Win32.RegistryValueKind>(Microsoft.Win32.RegistryValueKind.Unknown);
            Microsoft.Win32.Registry.SetValue(registryKeyName, registryValueName, value, k);
        }

        public bool TrySetRegistryKey(string registryKeyName, string registryValueName, object value)
        {
            try
            {
                SetRegistryKey(registryKeyName, registryValueName, value);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
            return true;
        }

        public bool TrySetRegistryKey(string registryKeyName, string registryValueName, object value, Enums.RegistryValueKind registryValueKind)
        {
            try
            {
                SetRegistryKey(registryKeyName, registryValueName, value, registryValueKind);
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike the other Try overloads it returns from inside the try; the hive check in
        /// SetRegistryKey throws ArgumentOutOfRangeException, which this catch logs as well.
        /// </summary>
        public bool TrySetRegistryKey(string registryKeyName, string registryValueName, object value, Enums.RegistryValueKind? registryValueKind, Enums.RegistryView registryView)
        {
            try
            {
                SetRegistryKey(registryKeyName, registryValueName, value, registryValueKind, registryView);
                return true;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Splits registryKeyName into hive and subkey path so the write can target an explicit 32-
        /// or 64-bit view, which Registry.SetValue cannot do.
        /// </summary>
        public void SetRegistryKey(string registryKeyName, string registryValueName, object value, Enums.RegistryValueKind? registryValueKind, Enums.RegistryView registryView)
        {
            Microsoft.Win32.RegistryHive? hive = null;
            var subKeyPath = string.Empty;

            // HKEY_LOCAL_MACHINE is tested before HKEY_CURRENT_USER, and Contains matches anywhere
            // in the text; e.g. "HKEY_CURRENT_USER\\Software\\App" takes the second branch and
            // leaves subkey path "Software\\App".
            if (registryKeyName.Contains("HKEY_LOCAL_MACHINE"))
            {
                subKeyPath = registryKeyName.Replace("HKEY_LOCAL_MACHINE\\", "");
                hive = Microsoft.Win32.RegistryHive.LocalMachine;
            }

            else if (registryKeyName.Contains("HKEY_CURRENT_USER"))
            {
                subKeyPath = registryKeyName.Replace("HKEY_CURRENT_USER\\", "");
                hive = Microsoft.Win32.RegistryHive.CurrentUser;
            }

            if (hive == null)
            {
                // Any other hive, such as HKEY_CLASSES_ROOT, is rejected here before any key is
                // opened.
                throw new ArgumentOutOfRangeException(nameof(registryKeyName), "only RegistryHive HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER supported");
            }

            // Default is the fallback view passed to the conversion.
            var view = registryView.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Default);

            using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(hive.Value, view))
            {
                // Opens writable first and creates only when that fails, so an existing key keeps
                // its other values.
                var subKey = baseKey.OpenSubKey(subKeyPath, true);

                if (subKey == null)
                    subKey = baseKey.CreateSubKey(subKeyPath, true);

                // If the key can be neither opened nor created, the method returns without writing
                // and without an error.
                if(subKey == null)
                    return;

                // With a null kind, SetValue infers the registry type from the value's runtime
                // type, e.g. an int is stored as DWORD.
                if (registryValueKind != null)
                {
                    var kind = registryValueKind.Value.TryConvertEnum<RegistryValueKind, Microsoft.Win32.RegistryValueKind>(Microsoft.Win32.RegistryValueKind.Unknown);
                    subKey.SetValue(registryValueName, value, kind);
                }

                else
                    subKey.SetValue(registryValueName, value);

                // subKey is not in a using block, so this Close is what releases its handle on the
                // normal path.
                subKey.Close();
            }
        }



        /// <summary>
        /// Always works under HKEY_CURRENT_USER in the default view, so registryKeyName must be a
        /// subkey path without a hive prefix.
        /// </summary>
        public bool DeleteRegistryKey(string registryKeyName, string registryValueName)
        {
            using (var subkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryKeyName, true))
            {
                if (subkey == null) return false;
                // GetValueNames with LINQ Contains needs an exact, case-sensitive match of the
                // value name; a missing value gives false rather than an exception from
                // DeleteValue.
                if (subkey.GetValueNames().Contains(registryValueName))
                {
                    subkey.DeleteValue(registryValueName);
                    return true;
                }

                return false;
            }
        }

        public bool TryDeleteRegistryKey(string registryKeyName, string registryValueName)
        {
            try
            {
                return DeleteRegistryKey(registryKeyName, registryValueName);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// Default mappings are Unknown for the kind, CurrentUser for the hive and Registry64 for
        /// the view when TryConvertEnum cannot map the input.
        /// </summary>
        public bool CreateOrUpdateValue(Enums.RegistryHive hive, string subKeyPath, string name, object value, Enums.RegistryValueKind valueKind, Enums.RegistryView view)
        {
            var reg_value_kind = valueKind.TryConvertEnum<RegistryValueKind, Microsoft.Win32.RegistryValueKind>(Microsoft.Win32.RegistryValueKind.Unknown);
            var reg_hive = hive.TryConvertEnum<RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);

            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                using (var key = root.CreateSubKey(subKeyPath, true))
                {
                    key?.SetValue(name, value, reg_value_kind);
                    return true;
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        /// <summary>
        /// Opens the subkey read-only and returns null for a missing subkey, a missing value or a
        /// logged exception, so callers cannot tell these apart.
        /// </summary>
        public object ReadValue(Enums.RegistryHive hive, string subKeyPath, string name, Enums.RegistryView view)
        {
            var reg_hive = hive.TryConvertEnum<RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);

            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                using (var key = root.OpenSubKey(subKeyPath))
                {
                    return key?.GetValue(name);
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return null;
            }
        }

        /// <summary>
        /// The hive already has the Win32 type, so the conversion here maps a type to itself.
        /// </summary>
        public bool DeleteValue(Microsoft.Win32.RegistryHive hive, string subKeyPath, string name, Enums.RegistryView view)
        {
            var reg_hive = hive.TryConvertEnum<Microsoft.Win32.RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);

            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                using (var key = root.OpenSubKey(subKeyPath, true))
                {
                    if (key == null)
                    {
                        // A missing subkey or value is logged as an exception object but not
                        // thrown, and the method returns false.
                        _log.Exception(new System.Exception($"SubKey not found: {subKeyPath}"));
                        return false;
                    }

                    if (key.GetValue(name) == null)
                    {
                        _log.Exception(new System.Exception($"Value not found: {name}"));
                        return false;
                    }

                    // throwOnMissingValue is false, but the null check above has already confirmed
                    // the value exists.
                    key.DeleteValue(name, false);
                    return true;
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        public bool DeleteSubKey(Microsoft.Win32.RegistryHive hive, string subKeyPath, Enums.RegistryView view)
        {
            var reg_hive = hive.TryConvertEnum<Microsoft.Win32.RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);

            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                    root.DeleteSubKeyTree(subKeyPath, false);
                return true;
            }
            catch (ArgumentException)
            {
                _log.Exception(new System.Exception($"SubKey does not exist: {subKeyPath}"));
                return false;
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        public bool ValueExists(Microsoft.Win32.RegistryHive hive, string subKeyPath, string name, Enums.RegistryView view)
        {
            var reg_hive = hive.TryConvertEnum<Microsoft.Win32.RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);
            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                using (var key = root.OpenSubKey(subKeyPath))
                {
                    // A missing subkey short-circuits through ?. to null, and null != null is
                    // false, so only a present value yields true.
                    return key?.GetValue(name) != null;
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        public bool SubKeyExists(Microsoft.Win32.RegistryHive hive, string subKeyPath, Enums.RegistryView view)
        {
            var reg_hive = hive.TryConvertEnum<Microsoft.Win32.RegistryHive, Microsoft.Win32.RegistryHive>(Microsoft.Win32.RegistryHive.CurrentUser);
            var reg_view = view.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Registry64);
            try
            {
                using (var root = Microsoft.Win32.RegistryKey.OpenBaseKey(reg_hive, reg_view))
                using (var key = root.OpenSubKey(subKeyPath))
                {
                    return key != null;
                }
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }
        }

        /// <summary>
        /// Same hive parsing and HKEY_LOCAL_MACHINE/HKEY_CURRENT_USER restriction as
        /// SetRegistryKey, but the deletion happens in the given view, falling back to Default.
        /// </summary>
        public bool DeleteRegistryKey(string registryKeyName, string registryValueName, Enums.RegistryView registryView)
        {
            var view = registryView.TryConvertEnum<RegistryView, Microsoft.Win32.RegistryView>(Microsoft.Win32.RegistryView.Default);
            Microsoft.Win32.RegistryHive? hive = null;

            if (registryKeyName.Contains("HKEY_LOCAL_MACHINE"))
            {
                registryKeyName = registryKeyName.Replace("HKEY_LOCAL_MACHINE\\", "");
                hive = Microsoft.Win32.RegistryHive.LocalMachine;
            }

            else if (registryKeyName.Contains("HKEY_CURRENT_USER"))
            {
                registryKeyName = registryKeyName.Replace("HKEY_CURRENT_USER\\", "");
                hive = Microsoft.Win32.RegistryHive.CurrentUser;
            }

            if (hive == null)
            {
                // Thrown before any key is opened; TryDeleteRegistryKey below turns it into false
                // without logging, since ArgumentOutOfRangeException derives from
                // ArgumentException.
                throw new ArgumentOutOfRangeException(nameof(registryKeyName), "only RegistryHive HKEY_LOCAL_MACHINE and HKEY_CURRENT_USER supported");
            }

            var result = false;

            using (var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey( hive.Value, view ))
            {
                using (var subkey = baseKey.OpenSubKey(registryKeyName, true))
                {
                    // A missing subkey returns false straight from inside both using blocks, which
                    // still dispose the base key.
                    if (subkey == null) return false;
                    if (subkey.GetValueNames().Contains(registryValueName))
                    {
                        subkey.DeleteValue(registryValueName);
                        subkey.Close();
                        result = true;
                    }
                    else result = false;
                }
            }

            return result;
        }

        public bool TryDeleteRegistryKey(string registryKeyName, string registryValueName, Enums.RegistryView registryView)
        {
            try
            {
                return DeleteRegistryKey(registryKeyName, registryValueName, registryView);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
                return false;
            }
        }
    }

}
