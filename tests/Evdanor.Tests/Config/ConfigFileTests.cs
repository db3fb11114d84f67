/*
 * Checks ConfigFile<T>, which keeps one settings type as XML in one file. CreateConfigIfNotExists
 * makes the folder and an empty settings file but does not overwrite an existing one. Save and
 * Load round-trip nested typed values. Load gives null for a missing file, throws for malformed
 * XML and skips elements the model does not have.
 */
using Evdanor.Config.Configuration;
using Evdanor.Config.Models;
using Evdanor.Logging;
using Xunit;

namespace Evdanor.Tests.Config;

public class ConfigFileTests
{
  [Fact]
  public void CreatesMissingFileThenSavesAndLoadsTypedSettings()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    // The subfolder does not exist yet, so creating the file must create the folder as well.
    string fileName = Path.Combine(root, "Evdanor.IndexCreator", "evdanor.IndexCreator_config.xml");
    using var log = new Logger(root, "config");

    var configFile = new ConfigFile<LocalConfiguration>(log, fileName);
    configFile.CreateConfigIfNotExists();
    Assert.True(File.Exists(fileName));
    // A freshly created file loads as an object whose LocalSettings is null.
    Assert.Null(configFile.Load().LocalSettings);

    configFile.Save(new LocalConfiguration
    {
      LocalSettings = new LocalSettings
      {
        LocalProgramSettings = new LocalProgramSettings { Location = "Nürnberg" },
        LocalLdapSettings = new LocalLdapSettings { Port = 636, UseSsl = true }
      }
    });
    // Called after Save, it must keep the saved content, as the loads below show.
    configFile.CreateConfigIfNotExists();

    // A new instance reads from disk, so the values cannot come from the first instance's memory.
    var loaded = new ConfigFile<LocalConfiguration>(log, fileName).Load();
    // The file starts with a UTF-8 XML declaration, and "Nürnberg" round-trips with its non-ASCII
    // letter.
    Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", File.ReadAllText(fileName));
    Assert.Equal("Nürnberg", loaded.LocalSettings.LocalProgramSettings.Location);
    Assert.Equal(636, loaded.LocalSettings.LocalLdapSettings.Port);
    Assert.True(loaded.LocalSettings.LocalLdapSettings.UseSsl);
  }

  [Fact]
  public void MissingFileLoadsNullAndUnparsableFileThrows()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    using var log = new Logger(root, "config");

    var missing = new ConfigFile<LocalConfiguration>(log, Path.Combine(root, "missing.xml"));
    Assert.Null(missing.Load());

    string broken = Path.Combine(root, "broken.xml");
    File.WriteAllText(broken, "<LocalConfiguration><LocalSettings>");
    // Truncated XML surfaces as the InvalidOperationException that XmlSerializer throws.
    Assert.Throws<InvalidOperationException>(() => new ConfigFile<LocalConfiguration>(log, broken).Load());
  }

  [Fact]
  public void ElementsTheModelNoLongerHasAreSkipped()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    string fileName = Path.Combine(root, "evdanor_config.xml");
    // Unknown elements are skipped at the top level and inside Scanner. SerialNo, which follows
    // them, is still read.
    File.WriteAllText(fileName,
      "<Configuration><ConfigVersion>2.0.0.0</ConfigVersion><RemovedFeature>1</RemovedFeature>" +
      "<Scanner><Name>fi-7160</Name><RemovedScannerOption /></Scanner><SerialNo>A1B2</SerialNo></Configuration>");
    using var log = new Logger(root, "config");

    var configuration = new ConfigFile<Evdanor.Config.Models.Configuration>(log, fileName).Load();

    Assert.Equal("2.0.0.0", configuration.ConfigVersion);
    Assert.Equal("fi-7160", configuration.Scanner.Name);
    Assert.Equal("A1B2", configuration.SerialNo);
  }
}
