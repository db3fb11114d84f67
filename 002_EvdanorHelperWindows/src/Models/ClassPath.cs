namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// The path of the WMI class of a hotfix record (System.Management.ManagementPath).
    /// </summary>
    public class ClassPath
    {
    }
}
