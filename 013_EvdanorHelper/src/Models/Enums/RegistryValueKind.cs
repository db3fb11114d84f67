namespace Evdanor.Helper.Models.Enums
{
    /// <summary>
    /// Registry value kinds the helpers write; converted by name to Microsoft.Win32.RegistryValueKind.
    /// </summary>
    public enum RegistryValueKind
    {
        Unknown = 0,
        String = 1,
        DWord = 4
    }
}
