namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// WMI options of a hotfix record as Get-Hotfix output is serialized (Scope and Root).
    /// </summary>
    public class Options
    {
    }
}
