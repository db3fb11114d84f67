/*
 * Base class for transfer target settings plus the TargetType enum naming them. The XmlInclude
 * list lets XmlSerializer write and read derived settings through a TargetPath-typed reference,
 * marking each with xsi:type.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using Evdanor.Models.Enums;

namespace Evdanor.Models.Common.Transfer
{
    /// <summary>
    /// A subclass missing from this list makes XmlSerializer fail when it meets that type at
    /// runtime.
    /// </summary>
    [XmlInclude(typeof(FtpSetting))]
    [XmlInclude(typeof(SmbSetting))]
    [XmlInclude(typeof(EmailSetting))]
    [XmlInclude(typeof(UoSetting))]
    [XmlInclude(typeof(FolderSetting))]
    [XmlInclude(typeof(MyTaxesSetting))]
    [XmlInclude(typeof(DatevDmsSetting))]
    [XmlInclude(typeof(AgendaSetting))]
    [XmlInclude(typeof(BelegeboxSetting))]
    [XmlInclude(typeof(DatevPersonnelSetting))]
    [XmlInclude(typeof(OneDriveSetting))]
    public class TargetPath : ITargetPath
    {
        public int Id { get; set; }


        public TargetType Type { get; set; }

        public string Name { get; set; }

        public bool FolderSearchEnabled { get; set; }

        public bool ShowMainFolder { get; set; }
    }

    public enum TargetType
    {
        [Description("DATEV UO")]
        UO = 0,

        [Description("DATEV MyTaxes")]
        MyTaxes = 1,

        [Description("DATEV DMS")]
        DatevDms = 2,

        [Description("SMB")]
        SMB = 3,

        [Description("FTP")]
        FTP = 4,

        [Description("Ordner")]
        Folder = 5,

        [Description("E-Mail")]
        Email = 6,

        [Description("Agenda")]
        Agenda = 7,

        [Description("Belegebox")]
        Belegebox = 8,

        [Description("DATEV Personalakte")]
        Personalakte = 9,

        [Description("Microsoft OneDrive")]
        OneDrive = 10,
        /// <summary>
        /// Aliases reuse existing values, e.g. DatevUoV3 == UO == 0, so they add spellings but no
        /// new target type; Enum.GetName for a shared value may return any of its names.
        /// </summary>
        Uo = UO,
        DatevUoV3 = UO,
        DatevMyTaxes = MyTaxes,
        Dms = DatevDms,
        Smb = SMB,
        Ftp = FTP,
    }
}
