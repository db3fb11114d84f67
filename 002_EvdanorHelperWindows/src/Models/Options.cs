namespace Evdanor.Helper.Windows.Models
{
    /// <summary>
    /// WMI options as serialized: the connection options of Scope and the object-get options of
    /// Root share this shape. Enum values arrive as numbers; Context and Timeout keep whatever JSON
    /// shape they come in.
    /// </summary>
    public class Options
    {
        public string Locale { get; set; }
        public string Username { get; set; }
        public object SecurePassword { get; set; }
        public string Password { get; set; }
        public string Authority { get; set; }
        public int Impersonation { get; set; }
        public int Authentication { get; set; }
        public bool EnablePrivileges { get; set; }
        public bool UseAmendedQualifiers { get; set; }
        public object Context { get; set; }
        public object Timeout { get; set; }
    }
}
