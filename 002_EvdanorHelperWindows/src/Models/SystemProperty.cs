namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// One WMI system property (the "__" names) of a hotfix record (System.Management.PropertyData).
    /// </summary>
    public class SystemProperty
    {
    }
}
