namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// A WMI object path (System.Management.ManagementPath) as Get-Hotfix output is serialized; the
    /// JSON key is "Path" (see Root and Scope).
    /// </summary>
    public class Path1
    {
    }
}
