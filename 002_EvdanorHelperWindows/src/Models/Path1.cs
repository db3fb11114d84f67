namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// A WMI object path (System.Management.ManagementPath) as Get-Hotfix output is serialized; the
    /// JSON key is "Path" (see Root and Scope).
    /// </summary>
    public class Path1
    {
        public string Path { get; set; }
        public string RelativePath { get; set; }
        public string Server { get; set; }
        public string NamespacePath { get; set; }
        public string ClassName { get; set; }
        public bool IsClass { get; set; }
        public bool IsInstance { get; set; }
        public bool IsSingleton { get; set; }
    }
}
