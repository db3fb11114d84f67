namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// One WMI property of a hotfix record (System.Management.PropertyData).
    /// </summary>
    public class Property
    {
    }
}
