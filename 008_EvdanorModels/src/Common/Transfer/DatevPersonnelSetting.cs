/*
 * Extends the transfer target with a profile name for DATEV personnel transfers.
 */
namespace Evdanor.Models.Common.Transfer
{
    public class DatevPersonnelSetting : TargetPath
    {
        public string Profile;
    }
}
