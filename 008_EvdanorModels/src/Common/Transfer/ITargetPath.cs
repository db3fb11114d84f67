/*
 * Common contract for transfer targets, implemented by TargetPath, which FtpSetting, UoSetting and
 * OneDriveSetting extend.
 */
namespace Evdanor.Models.Common.Transfer
{
    public interface ITargetPath
    {
        int Id { get; set; }

        TargetType Type { get; set; }

        string Name { get; set; }

        bool FolderSearchEnabled { get; set; }

        bool ShowMainFolder { get; set; }
    }
}
