/*
 * Tests version updates, change-triggered saves and backup handling against the static
 * Configurator, all on one temporary root that is set when the class is first used. WriteConfig
 * overwrites the shared config file with a given version and a fixed serial number. The first two
 * tests call it before anything else, so they start from a known file rather than from whatever an
 * earlier test left.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Models;
using Evdanor.Logging;
using Evdanor.Models.Common.User;
using Xunit;

namespace Evdanor.Tests.Config;

/// <summary>
/// Configurator is static and takes its folders from the shared StoragePath once, so every test
/// that touches it lives in this class, after the user storage root is set.
/// </summary>
public class ScannerConfigurationTests
{
  /// <summary>
  /// Static field initialisers run before the static constructor body, so this folder already
  /// exists when it becomes the storage root.
  /// </summary>
  private static readonly string Root = Directory.CreateTempSubdirectory().FullName;

  static ScannerConfigurationTests()
  {
    StoragePath.GetInstance().SetUserStoragePath(Root + Path.DirectorySeparatorChar);
  }

  private static void WriteConfig(string version)
  {
    using var log = new Logger(Root, "write");
    // The serial number is fixed so the update test can check that it survives the version update.
    new ConfigFile<Evdanor.Config.Models.Configuration>(log, Configurator.XmlPath)
      .Save(new Evdanor.Config.Models.Configuration { ConfigVersion = version, SerialNo = "SN-1" });
  }

  [Fact]
  public async Task VersionUpdateRunsTheMissingStepsAndKeepsABackupOfEachVersion()
  {
    WriteConfig("4.17.0.0");
    var steps = new List<(int, int)>();
    using var log = new Logger(Root, "update");
    var versionUpdate = new VersionUpdate(log);
    versionUpdate.UpdateProcessProgress += (_, e) => steps.Add((e.CurrentStep, e.MaxSteps));

    Assert.True(await versionUpdate.UpdateXml(Configurator.XmlPath));

    Assert.Equal(new[] { (0, 1), (1, 1) }, steps);
    Assert.Equal("5.0.0.0", Configurator.LoadConfig().ConfigVersion);
    Assert.Equal("SN-1", Configurator.Configuration.SerialNo);
    string backup = Path.Combine(Path.GetDirectoryName(Configurator.XmlPath),
                                 Path.GetFileNameWithoutExtension(Configurator.XmlPath) + "V41700.xml");
    Assert.Contains("<ConfigVersion>4.17.0.0</ConfigVersion>", File.ReadAllText(backup));

    // Newer and unknown versions are refused and the file stays as it is.
    foreach (string version in new[] { "9.0.0.0", "1.2.3.4" })
    {
      WriteConfig(version);
      await Assert.ThrowsAsync<EvdanorConfigUnknownVersionException>(() => versionUpdate.UpdateXml(Configurator.XmlPath));
      Assert.Contains($"<ConfigVersion>{version}</ConfigVersion>", File.ReadAllText(Configurator.XmlPath));
    }

    // The hidden Belegebox workflow is added once.
    var configuration = new Evdanor.Config.Models.Configuration();
    VersionUpdateHelper.AddBelegeboxHiddenWorkflow(log, configuration);
    VersionUpdateHelper.AddBelegeboxHiddenWorkflow(log, configuration);
    Assert.Single(configuration.Workflows, w => w.WorkflowName == "HIDDEN BELEGEBOX");
  }

  [Fact]
  public void ChangedUserListIsSavedAtOnceAndReported()
  {
    WriteConfig("5.0.0.0");
    var configuration = Configurator.LoadConfig(true);
    Assert.NotNull(Configurator.EvdanorFeatures);
    Settings oldSettings = null, newSettings = null;
    Configurator.OnConfigSaved = (before, after) => (oldSettings, newSettings) = (before, after);

    // Adding to Users saves without an explicit call. The locals are filled by the handler before
    // OnConfigSaved is reset to null, which keeps the other tests from writing into them.
    configuration.Users.Add(new User { Id = 7, Username = "scanner" });
    Configurator.OnConfigSaved = null;

    Assert.NotNull(oldSettings);
    Assert.Same(configuration.Settings, newSettings);
    // Single also shows that the freshly written file held no users before the Add.
    Assert.Equal("scanner", Configurator.LoadConfig().Users.Single().Username);
    Assert.True(Configurator.IsConfigReadable());
  }

  [Fact]
  public void OldVersionedConfigsMoveIntoTheBackupFolder()
  {
    string programData = StoragePath.GetInstance().GetPath(PathType.UserStorage, "Evdanor", true, true);
    string backups = Path.Combine(programData, "ConfigBackups");
    Directory.CreateDirectory(backups);
    File.WriteAllText(Path.Combine(backups, "evdanor_configV2000.xml"), "older");
    File.WriteAllText(Path.Combine(programData, "evdanor_configV2000.xml"), "old");
    File.WriteAllText(Path.Combine(programData, "evdanor_configV2010.xml"), "new");

    Configurator.MoveOldConfigs();

    Assert.Empty(Directory.GetFiles(programData, "evdanor_configV*.xml"));
    Assert.Equal("new", File.ReadAllText(Path.Combine(backups, "evdanor_configV2010.xml")));
    Assert.Equal("older", File.ReadAllText(Path.Combine(backups, "evdanor_configV2000.xml")));
    // V2010 moves under its own name. The V2000 file meets an existing backup of that name, which
    // is kept, so the moved copy lands beside it under a name with a double underscore after the
    // version.
    Assert.Single(Directory.GetFiles(backups, "evdanor_configV2000__*.xml"));
  }
}
