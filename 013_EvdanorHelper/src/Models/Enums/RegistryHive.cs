namespace Evdanor.Helper.Models.Enums
{
    /// <summary>
    /// Registry hives the helpers open; converted by name to Microsoft.Win32.RegistryHive.
    /// </summary>
    public enum RegistryHive
    {
        CurrentUser,
        LocalMachine
    }
}
