namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// The path of the WMI class of a hotfix record (System.Management.ManagementPath).
    /// </summary>
    public class ClassPath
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
