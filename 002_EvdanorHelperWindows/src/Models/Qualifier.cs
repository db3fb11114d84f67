namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// One WMI qualifier of a class or property (System.Management.QualifierData).
    /// </summary>
    public class Qualifier
    {
    }
}
