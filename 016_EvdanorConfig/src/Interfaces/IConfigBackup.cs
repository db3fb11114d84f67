/*
 * Contract for backing up one file: Init takes the source, the backup folder and name, and a
 * creation interval as a string; the other methods then create, restore, check or delete backups.
 */
namespace Evdanor.Config.Interfaces
{
    public interface IConfigBackup
    {
        void Init(string sourceFile, string backupPath, string backupFileName, string backupCreationTimeSpan);

        bool CreateBackupIfNeeded();
        
        bool Restore();

        bool Delete(string file);

        bool CheckBackupExists();
    }
}
