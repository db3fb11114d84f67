namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Registry reads and writes by full key name (e.g. "HKEY_LOCAL_MACHINE\SOFTWARE\..."); the
    /// Try methods return false instead of throwing.
    /// </summary>
    public interface IRegistryHelper
    {
        bool TryGetRegistryValue(string registryKeyName, string registryValueName, object defaultValue, out object registryValue);
        bool TryGetRegistryValue<T>(string registryKeyName, string registryValueName, T defaultValue, out T registryValue);
        bool TrySetRegistryKey(string registryKeyName, string registryValueName, object value);
    }
}
