namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// One WMI qualifier of a class or property (System.Management.QualifierData).
    /// </summary>
    public class Qualifier
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public bool IsAmended { get; set; }
        public bool PropagatesToInstance { get; set; }
        public bool PropagatesToSubclass { get; set; }
        public bool IsOverridable { get; set; }
        public bool IsLocal { get; set; }
    }
}
