/*
 * Empty and null inputs give an empty string on every platform. The encrypt/decrypt round trip
 * runs only on Windows, and other systems throw PlatformNotSupportedException.
 */
using Evdanor.Config.Configuration;
using Xunit;

namespace Evdanor.Tests.Config;

public class CryptorTests
{
  [Fact]
  public void DmsPasswordIsEncryptedWhereTheWindowsKeyDerivationExists()
  {
    Assert.Equal(string.Empty, Cryptor.EncryptPassword(""));
    Assert.Equal(string.Empty, Cryptor.DecryptPassword(null));

    if (OperatingSystem.IsWindows())
    {
      string encrypted = Cryptor.EncryptPassword("test321");
      Assert.NotEqual("test321", encrypted);
      Assert.Equal("test321", Cryptor.DecryptPassword(encrypted));
      // Encrypting with another key gives a different result from EncryptPassword's own key.
      Assert.NotEqual(encrypted, Cryptor.EncryptMessage("test321", "other key"));
    }
    else
    {
      // PasswordDeriveBytes.CryptDeriveKey is a Windows CryptoAPI call.
      Assert.Throws<PlatformNotSupportedException>(() => Cryptor.EncryptPassword("test321"));
    }
  }
}
