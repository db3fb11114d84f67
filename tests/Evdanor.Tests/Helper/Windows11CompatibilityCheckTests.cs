using Evdanor.Helper.Helpers;
using Xunit;

namespace Evdanor.Tests.Helper;

public class Windows11CompatibilityCheckTests
{
  [Fact]
  public void EndOfSupportIsFoundFromTheDisplayVersion()
  {
    // The version as Windows shows it ("23H2"), not the enum member name.
    Assert.Equal(new DateTime(2025, 11, 11), new Windows11CompatibilityCheck().GetWindowsEol("Microsoft Windows 11 Pro", "23H2"));
  }
}
