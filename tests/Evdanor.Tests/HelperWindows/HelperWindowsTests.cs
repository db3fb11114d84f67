using Evdanor.Helper.Components;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Windows.Helpers;
using Evdanor.Helper.Windows.Models;
using Evdanor.Logging;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace Evdanor.Tests.HelperWindows;

public class HelperWindowsTests : IDisposable
{
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "helperwindows");
  readonly string _data = Directory.CreateTempSubdirectory().FullName;

  public void Dispose() => _log.Dispose();

  [Fact]
  public void MachineIdWithoutWmiIsNull()
  {
    // LicenseService reads the machine id this way. Without WMI the BIOS serial reads as "", which
    // leaves no segment: the id is null. The older board/BIOS/processor chain throws instead.
    Assert.Null(HardwareIdentifier.Instance.GetHardwareSerialNumber());
    Assert.Throws<InvalidOperationException>(() => HardwareIdentifier.Instance.GetHardwareSerialNumberOld());
  }

  [Fact]
  public async Task RequiredHotfixesOfThisOsVersionAreReportedMissing()
  {
    string os = new DeviceInformationDetector(_log).GetWindowsVersion();
    string list = Path.Combine(_data, "static", "security", "windowsUpdates.json");
    Directory.CreateDirectory(Path.GetDirectoryName(list));
    File.WriteAllText(list, $$"""
      { "RequiredHotfixes": [ { "OS": "{{os}}", "KB": "KB5005565" }, { "OS": "other", "KB": "KB1" }, { "OS": "{{os}}", "KB": "KB5006670" } ] }
      """);
    await using WebApplication server = await ApiStandIn.StandInServer.StartAsync(_data);
    var check = new WindowsSecurityUpdatesCheck(_log) { SupportBaseUrl = server.Urls.First() };

    // Get-Hotfix gives nothing here, so every hotfix listed for this OS version is missing.
    Assert.True(check.CheckRequiredUpdates(out var missing));
    Assert.Equal(new[] { "KB5005565", "KB5006670" }, missing);
    Assert.False(check.IsUpdateInstalled("KB5005565"));

    // Without an entry for this OS version nothing is missing.
    File.WriteAllText(list, """{ "RequiredHotfixes": [ { "OS": "other", "KB": "KB1" } ] }""");
    check.CheckRequiredUpdates(out missing);
    Assert.Empty(missing);

    // The list read from a local file instead of the server.
    File.WriteAllText(list, $$"""{ "RequiredHotfixes": [ { "OS": "other", "KB": "KB1" }, { "OS": "{{os}}", "KB": "KB5007186" } ] }""");
    check.SupportBaseUrl = new Uri(_data).AbsoluteUri.TrimEnd('/');
    check.CheckRequiredUpdates(out missing);
    Assert.Equal(new[] { "KB5007186" }, missing);

    // A list that cannot be read is a failure, not "nothing missing".
    check.SupportBaseUrl = new Uri(Path.Combine(_data, "none")).AbsoluteUri;
    Assert.False(check.CheckRequiredUpdates(out missing));
  }

  [Fact]
  public void PowerShellRunsScriptsInProcessAndFailsCleanlyWithoutWindows()
  {
    var ps = new PowerShellHelper(_log);

    Assert.True(ps.RunScript("'a'; 1 + 2", out var output));
    Assert.Equal(new[] { "a", "3" }, output);

    // Get-Hotfix exists only on Windows: false, with an empty list rather than null.
    Assert.False(ps.RunCommandToJson<List<Root>>("Get-Hotfix", new Dictionary<string, string>(), out var hotfixes));
    Assert.Empty(hotfixes);

    // powershell.exe cannot be started here: -1.
    Assert.Equal(-1, ps.RunElevatedShell("Get-Date", _data, out var shellOutput));
    Assert.Empty(shellOutput);
  }

  [Fact]
  public void FolderCheckListsEveryPathWhoseRightsCannotBeConfirmedAndReportsPercent()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    Directory.CreateDirectory(Path.Combine(root, "sub"));
    for (int i = 0; i < 199; i++)
      File.WriteAllText(Path.Combine(root, i < 100 ? "sub" : "", $"f{i}.txt"), "");
    var rights = new RightsModifierWindows(_log, new WindowsIdentityHelper(_log, new ProcessUtil2(_log)));
    var percents = new List<int>();
    rights.Progress += (_, e) => percents.Add(e.CurProgress * 100 / e.MaxProgress);

    // ACLs cannot be read off Windows, so no Allow rule is found for any of the 200 paths.
    Assert.False(rights.TryCheckFolderStructureRights(root, out var bad, @"DOMAIN\user"));
    Assert.Equal(200, bad.Count);
    Assert.Equal(Enumerable.Range(0, 100), percents);

    // A path that does not exist is not caught by the folder fix.
    Assert.Throws<FileNotFoundException>(() => rights.TryFixFolderStructureRights([Path.Combine(root, "missing")], @"DOMAIN\user"));
  }
}
