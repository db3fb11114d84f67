/*
 * Runs ConfigBackup through its life cycle, building a new instance through Init for each step. An
 * empty span makes no backup. A backup younger than the span is kept even when the source changed.
 * A backup older than the span is rewritten from the source. Restore copies the backup back over
 * the source.
 */
using Evdanor.Config.Configuration;
using Evdanor.Logging;
using Xunit;

namespace Evdanor.Tests.Config;

public class ConfigBackupTests
{
  [Fact]
  public void BackupIsWrittenWhenMissingOrOutdatedAndRestoredOnRequest()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    string source = Path.Combine(root, "evdanor_config.xml");
    // The folder is passed with a trailing separator and the file name separately, so the expected
    // file path is their plain concatenation.
    string backupPath = Path.Combine(root, "evdanor.Backups", "ConfigFiles") + Path.DirectorySeparatorChar;
    string backupFile = backupPath + "evdanor_config.xml.bak";
    File.WriteAllText(source, "v1");
    using var log = new Logger(root, "backup");

    // Each check starts from Init, as at a program start: the backup file's state is read once.
    ConfigBackup Init(string span)
    {
      var backup = new ConfigBackup(log);
      backup.Init(source, backupPath, "evdanor_config.xml.bak", span);
      return backup;
    }

    Assert.False(Init("").CreateBackupIfNeeded());
    Assert.False(Init("1d").CheckBackupExists());
    // Without a backup, Restore returns false and leaves the source as it is.
    Assert.False(Init("1d").Restore());
    Assert.Equal("v1", File.ReadAllText(source));

    Assert.True(Init("1d").CreateBackupIfNeeded());
    Assert.Equal("v1", File.ReadAllText(backupFile));

    File.WriteAllText(source, "v2");
    // The backup is under one day old, so "v2" is not written yet.
    Assert.False(Init("1d").CreateBackupIfNeeded());
    // Backdating by two days makes the backup older than "1d", which triggers the rewrite.
    File.SetLastWriteTime(backupFile, DateTime.Now.AddDays(-2));
    Assert.True(Init("1d").CreateBackupIfNeeded());
    Assert.Equal("v2", File.ReadAllText(backupFile));

    File.WriteAllText(source, "broken");
    Assert.True(Init("1d").Restore());
    Assert.Equal("v2", File.ReadAllText(source));
  }
}
