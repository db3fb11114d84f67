/*
 * Extends the transfer target with user, password, company and default-folder fields for Belegebox
 * transfers.
 */
namespace Evdanor.Models.Common.Transfer
{
    public class BelegeboxSetting : TargetPath
    {
        public string User;
        public string Password;
        public string Company;
        public string DefaultFolder;
    }
}
