/*
 * LoadLocalConfig(ref …) merges a machine-local XML file from the storage path over a shared
 * configuration. It returns false when there is no local file and true after merging. Values that
 * are set in the local file replace the shared ones. Empty strings, a port of 0 and an unknown
 * implementation type name leave the shared value in place. Local DMS settings are matched to the
 * shared target path by id.
 */
using System.Collections.ObjectModel;
using Evdanor.Config.Configuration;
using Evdanor.Config.Models;
using Evdanor.Logging;
using Evdanor.Models.Common.Transfer;
using Evdanor.Models.Datev.DatevDms;
using Xunit;

namespace Evdanor.Tests.Config;

public class LocalConfigLoaderTests
{
  [Fact]
  public void MachineLocalFileOverridesTheSharedConfiguration()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    var storagePath = new StoragePath();
    // Roots every storage folder in the temporary folder, so the loader looks for its file there.
    storagePath.SetUserStoragePath(root);
    using var log = new Logger(root, "local");
    var loader = new LocalConfigLoader(log, storagePath);

    var configuration = new Evdanor.Config.Models.Configuration();
    configuration.Settings.Paths = new ObservableCollection<TargetPath>
    {
      new DatevDmsSetting { Id = 3, Type = TargetType.Dms, Username = "shared", Password = "shared" }
    };
    // No local file exists yet, so nothing is merged.
    Assert.False(loader.LoadLocalConfig(ref configuration));

    // The loader reads this file name from the config folder.
    new ConfigFile<LocalConfiguration>(log, Path.Combine(storagePath.GetEvdanorConfigPath(), "evdanor_local_config.xml")).Save(
      new LocalConfiguration
      {
        LocalSettings = new LocalSettings
        {
          LocalProgramSettings = new LocalProgramSettings { Location = "Ngb" },
          LocalLdapSettings = new LocalLdapSettings { Username = "", Port = 636, LdapServiceImplementation = "no such type" },
          LocalLdapSynchronizationSettings = new LocalLdapSynchronizationSettings { LdapSyncAtStart = LdapSyncAtStart.Never },
          LocalTargetSettings = new LocalTargetSettings { LocalDmsTargetSettings = new LocalDmsTargetSettings { TargetPathId = 3, Username = "dms-user" } }
        }
      });
    // The shared values are captured before the merge to show that they survive it.
    string sharedLdapUser = configuration.Settings.LdapSettings.Username;
    var sharedImplementation = configuration.Settings.LdapSettings.LdapServiceImplementation;

    Assert.True(loader.LoadLocalConfig(ref configuration));

    Assert.Equal("Ngb", configuration.Settings.ProgramSettings.Location);
    Assert.Equal(636, configuration.Settings.LdapSettings.Port);
    Assert.Equal(sharedLdapUser, configuration.Settings.LdapSettings.Username);
    Assert.Equal(sharedImplementation, configuration.Settings.LdapSettings.LdapServiceImplementation);
    Assert.Equal(LdapSyncAtStart.Never, configuration.Settings.LdapSynchronizationFrequency.LdapSyncAtStart);
    var dms = (DatevDmsSetting)configuration.Settings.Paths.Single();
    Assert.Equal("dms-user", dms.Username);
    // The local DMS entry gives only a user name, and after the merge the shared password "shared"
    // is gone: the password is null.
    Assert.Null(dms.Password);
  }

  [Fact]
  public void TransferLocalFileOverridesOnlyTheSetDmsServerValues()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    var storagePath = new StoragePath();
    storagePath.SetUserStoragePath(root);
    using var log = new Logger(root, "local");
    var transferConfig = new TransferConfigSettings();
    // The port of a new TransferConfigSettings, which the local port 0 must not replace.
    int sharedPort = transferConfig.DatevDmsSettings.DmsServer1.Port;

    new ConfigFile<LocalTransferConfigSettings>(log, Path.Combine(storagePath.GetEvdanorTransferConfigPath(), "evdanor.transfer_local_config.xml")).Save(
      new LocalTransferConfigSettings
      {
        LocalDatevDmsSettings = new LocalDatevDmsSettings { DmsServer1 = new DmsServer { Hostname = "127.0.0.1", Port = 0, Protocol = "" } }
      });

    Assert.True(new LocalConfigLoader(log, storagePath).LoadLocalConfig(ref transferConfig));

    Assert.Equal("127.0.0.1", transferConfig.DatevDmsSettings.DmsServer1.Hostname);
    Assert.Equal(sharedPort, transferConfig.DatevDmsSettings.DmsServer1.Port);
    // The empty local protocol leaves the result at "https".
    Assert.Equal("https", transferConfig.DatevDmsSettings.DmsServer1.Protocol);
  }
}
