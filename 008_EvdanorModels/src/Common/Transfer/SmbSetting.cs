namespace Evdanor.Models.Common.Transfer
{
    /// <summary>
    /// A network share (SMB) target with the account used to reach it.
    /// </summary>
    public class SmbSetting : TargetPath
    {
        public string Path { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }
    }
}
