namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// One WMI property of a hotfix record (System.Management.PropertyData); Type is the CimType
    /// number.
    /// </summary>
    public class Property
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public int Type { get; set; }
        public bool IsLocal { get; set; }
        public bool IsArray { get; set; }
        public string Origin { get; set; }
        public List<Qualifier> Qualifiers { get; set; }
    }
}
