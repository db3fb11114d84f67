using System.IO.Compression;
using System.Security.Cryptography;
using Evdanor.Config.Configuration;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Installer.Installer;
using Evdanor.Helper.Installer.Models;
using Evdanor.Helper.Installer.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Evdanor.Tests.HelperInstaller;

public class HelperInstallerTests : IDisposable
{
  /// <summary>
  /// One logger for each test instance, disposed in Dispose.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "helperinstaller");
  readonly string _data = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Builds a new factory on each call, and gives the elevator helper the same process utility the
  /// factory gets.
  /// </summary>
  DependencyInstallerFactory Factory()
  {
    var files = new FileWrapper();
    var registry = new RegistryHelper(_log);
    var process = new ProcessUtil2(_log);
    return new DependencyInstallerFactory(_log, new FileDownloader(_log), registry, files, process, new EvdanorElevatorHelper(_log, process),
                                          new Zip(_log, files), new AutostartHelper(_log, files), new InstallationPathHelper(_log, registry, files));
  }

  [Fact]
  public void WebView2RuntimeIsNotInstalledWithoutItsRegistryValue()
  {
    // Built as the program builds it at start; off Windows the registry value is missing, so the
    // program falls back to the system browser.
    var files = new FileWrapper();
    // Constructed directly rather than through the factory, with StoragePath.GetInstance() and a
    // two-argument InstallationPathHelper.
    var installer = new WebView2RuntimeInstaller(_log, new FileDownloader(_log), new RegistryHelper(_log), files, new ProcessUtil2(_log),
                                                 new EvdanorElevatorHelper(_log), new Zip(_log, files), StoragePath.GetInstance(),
                                                 new InstallationPathHelper(_log));

    // Asked about the version the installer itself requires.
    Assert.False(installer.IsWebView2RuntimeInstalled(installer.WebView2RequiredVersion));
  }

  [Fact]
  public void FactoryGivesTheInstallerOfEachPackage()
  {
    // Each package the factory builds an installer for, keyed to the expected type.
    // DatevSecurePasswd maps to DatevPinToolInstaller.
    var expected = new Dictionary<InstallerPackage, Type>
    {
      [InstallerPackage.DatevSiPa] = typeof(DatevSiPaInstaller),
      [InstallerPackage.SetDpi] = typeof(SetDpiInstaller),
      [InstallerPackage.WebView2Runtime] = typeof(WebView2RuntimeInstaller),
      [InstallerPackage.CanonDrG2Driver] = typeof(CanonDrG2DriverInstaller),
      [InstallerPackage.CanonDrG2Firmware] = typeof(CanonDrG2FirmwareInstaller),
      [InstallerPackage.CanonDrUnificationTool] = typeof(CanonDrUnificationToolInstaller),
      [InstallerPackage.EvdanorOsirisPredict] = typeof(EvdanorOsirisPredictInstaller),
      [InstallerPackage.PsWindowsUpdates] = typeof(PsWindowsUpdatesInstaller),
      [InstallerPackage.DatevSecurePasswd] = typeof(DatevPinToolInstaller),
      [InstallerPackage.DotNetRuntime] = typeof(DotNetRuntimeInstaller),
      [InstallerPackage.DotNetAspRuntime] = typeof(DotNetAspRuntimeInstaller),
      [InstallerPackage.EvdanorPin] = typeof(EvdanorPinInstaller),
      [InstallerPackage.AnyDesk] = typeof(AnyDeskInstaller),
      [InstallerPackage.RustDeskClient] = typeof(RustDeskClientInstaller),
      [InstallerPackage.MsEdge] = typeof(MsEdgeInstaller),
      [InstallerPackage.Terra] = typeof(TerraInstaller),
      [InstallerPackage.NotepadPlusPlus] = typeof(NotepadPlusPlusInstaller),
      [InstallerPackage.SecureBootChecker] = typeof(SecureBootCheckerInstaller),
    };
    var factory = Factory();

    // Loops over every enum value, so a package that is in the map must get exactly its type, and
    // any other package must get null.
    foreach (var package in Enum.GetValues<InstallerPackage>())
    {
      var installer = factory.CreateDependencyInstaller(package);
      // The elevator and updater have installers of their own, not made by the factory.
      if (expected.TryGetValue(package, out var type))
        Assert.IsType(type, installer);
      else
        Assert.Null(installer);
    }
  }

  [Fact]
  public async Task DownloadIsUnpackedOnlyWhenItsChecksumMatches()
  {
    string zipFile = Path.Combine(_data, "downloads", "driver.zip");
    Directory.CreateDirectory(Path.GetDirectoryName(zipFile));
    // A zip with a single Setup.exe entry, so unpacking yields driver/Setup.exe.
    using (var zip = ZipFile.Open(zipFile, ZipArchiveMode.Create))
    using (var setup = new StreamWriter(zip.CreateEntry("Setup.exe").Open()))
      setup.Write("setup");
    // Convert.ToHexString gives uppercase, and the matching case below passes it lowercased, so
    // the comparison must ignore case.
    string sha256 = Convert.ToHexString(SHA256.HashData(File.ReadAllBytes(zipFile)));
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);

    // Two runs: the wrong checksum "00" must stop before unpacking, and the real hash must unpack
    // and invoke the setup.
    foreach (var (crc, matches) in new[] { ("00", false), (sha256.ToLowerInvariant(), true) })
    {
      // A fresh download folder for each run, so the second run cannot see the first run's files.
      string downloads = Directory.CreateTempSubdirectory().FullName;
      // Cast to DependencyInstaller to reach SetOptions, Run and InstallerResult.
      var installer = (DependencyInstaller)Factory().CreateDependencyInstaller(InstallerPackage.CanonDrG2Driver);
      var options = new InstallerOptions();
      options.Folders.DownloadFolder = downloads;
      options.PackageInfo.DownloadUrl = server.Urls.First() + "/downloads/driver.zip";
      options.PackageInfo.Crc = crc;
      installer.SetOptions(options);

      installer.Run();

      // The download happens in both runs, and only the checksum decides about unpacking.
      Assert.True(File.Exists(Path.Combine(downloads, "driver.zip")));
      // IsInstallationInvoked follows the checksum result.
      Assert.Equal(matches, installer.InstallerResult.IsInstallationInvoked);
      // The archive is unpacked into a folder named after the zip without its extension.
      Assert.Equal(matches, File.Exists(Path.Combine(downloads, "driver", "Setup.exe")));
      // The setup goes through evdanor.Elevator, which is not on this machine.
      Assert.False(installer.InstallerResult.InstallSuccessful);
    }
  }
}
