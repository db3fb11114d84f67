/*
 * FTP encryption choice used by FtpSetting.FtpSecure; its values are 0, 1 and 3, with none for 2.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evdanor.Models.Enums
{
    public enum FtpWcfSecure
    {
        [EnumMember, Description("Keine Verschlüsselung")]
        None = 0,

        [EnumMember, Description("TLS/SSL Implicit")]
        Implicit = 1,

        [EnumMember, Description("TLS/SSL Explicit")]
        Explicit = 3
    }
}
