/*
 * Tests the licence pieces. LicenseManager must refuse keys that are null, empty or not a licence.
 * The private IsLicenseValid overload is called through reflection with a chosen hardware id, time
 * and application. CryptoService must decrypt block-wise RSA ciphertext and verify SHA-256
 * signatures using key pairs made inside the test.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Evdanor.Crypto;
using Evdanor.Helper.Helpers;
using Evdanor.License;
using Evdanor.License.Models;
using Evdanor.License.Models.Enums;
using Evdanor.License.Models.Licenses;
using Evdanor.Logging;
using Evdanor.Models.Enums;
using Xunit;

namespace Evdanor.Tests.License;

public class LicenseTests : IDisposable
{
  /// <summary>
  /// Each test instance logs into its own temp folder.
  /// </summary>
  readonly Logger _log = new(Directory.CreateTempSubdirectory().FullName, "license");

  public void Dispose() => _log.Dispose();

  /// <summary>
  /// Runs once for each value, including a semicolon-separated pair; every one must give null
  /// rather than throw.
  /// </summary>
  [Theory]
  [InlineData(null)]
  [InlineData("")]
  [InlineData("not a licence")]
  [InlineData("AAAA;BBBB")]
  public void LicenceKeyThatIsMissingEmptyOrNotALicenceIsRefused(string key)
  {
    var manager = new LicenseManager<IndexCreatorLicense>(_log);

    Assert.Null(manager.DecryptLicense(key));
  }

  // The program's CheckMyLicense decrypts the key first, which needs the PEM keys that are not in
  // the tree (no licence is added here); its rules are the overload it calls after decryption.
  (bool valid, LicenseStatus status, List<string> errors) Check(IndexCreatorLicense license, string hardwareId, DateTime now, ApplicationName application)
  {
    var manager = new LicenseManager<IndexCreatorLicense>(_log);
    // The lookup matches the non-public instance overload by its exact parameter types. If that
    // signature changes, GetMethod returns null and the Invoke call below throws.
    var rules = typeof(LicenseManager<IndexCreatorLicense>).GetMethod("IsLicenseValid", BindingFlags.NonPublic | BindingFlags.Instance,
      [typeof(IndexCreatorLicense), typeof(string), typeof(DateTime), typeof(ApplicationName)]);
    // Status and errors are read from the same manager after the call, so they describe this check
    // alone.
    bool valid = (bool)rules.Invoke(manager, [license, hardwareId, now, application]);
    return (valid, manager.LicenseStatus, manager.LicenseErrors);
  }

  [Fact]
  public void LicenceChecksApplicationExpiryAndHardware()
  {
    var expires = new DateTime(2030, 1, 1);
    // All three checks are required, so any single mismatch makes the licence fail.
    var license = new IndexCreatorLicense
    {
      Type = LicenseType.LongTermLicense,
      Checks =
      [
        new LicenseCheck { Type = ValidationCheck.ApplicationId, Object = ApplicationName.IndexCreator, Required = true },
        new LicenseCheck { Type = ValidationCheck.ExpirationTime, Object = expires, Required = true },
        new LicenseCheck { Type = ValidationCheck.HardwareId, Object = "HW-1", Required = true },
      ]
    };
    // One day before expiry, so the time check passes in every case that does not test expiry.
    var before = expires.AddDays(-1);

    // Application, time and hardware all match, so the licence is valid and records no errors.
    var ok = Check(license, "HW-1", before, ApplicationName.IndexCreator);
    Assert.True(ok.valid);
    Assert.Empty(ok.errors);

    // Only the application differs, so exactly one error is recorded.
    var wrongApp = Check(license, "HW-1", before, ApplicationName.EvdanorTransfer);
    Assert.Equal((false, LicenseStatus.Invalid), (wrongApp.valid, wrongApp.status));
    Assert.Equal(["wrong ApplicationName"], wrongApp.errors);

    // One second past expiry gives Expired rather than Invalid.
    var expired = Check(license, "HW-1", expires.AddSeconds(1), ApplicationName.IndexCreator);
    Assert.Equal((false, LicenseStatus.Expired), (expired.valid, expired.status));
    Assert.Equal(["datetime expired"], expired.errors);

    // Only the hardware id differs, which gives Invalid with its own single error.
    var otherMachine = Check(license, "HW-2", before, ApplicationName.IndexCreator);
    Assert.Equal((false, LicenseStatus.Invalid), (otherMachine.valid, otherMachine.status));
    Assert.Equal(["wrong HardwareId"], otherMachine.errors);
  }

  [Fact]
  public void CryptoServiceDecryptsForItsKeyAndChecksSignatures()
  {
    // Two separate key pairs: the service decrypts with the private key of the first and verifies
    // signatures with only the public key of the second.
    using var managerKey = RSA.Create(2048);
    using var generatorKey = RSA.Create(2048);
    // A licence text longer than one RSA block (245 bytes for 2048 bits) is encrypted block by block.
    string text = "{\"Type\":1,\"Description\":\"" + new string('x', 300) + "\",\"Checks\":[]}";
    byte[] plain = Encoding.UTF8.GetBytes(text);
    var cipher = new List<byte>();
    // The text is 26 + 300 + 14 = 340 bytes, so it splits into blocks of 245 and 95 bytes.
    // Math.Min keeps the last slice short, and each block encrypts to 256 bytes, giving 512 bytes
    // in all.
    for (int offset = 0; offset < plain.Length; offset += 245)
      cipher.AddRange(managerKey.Encrypt(plain[offset..Math.Min(offset + 245, plain.Length)], RSAEncryptionPadding.Pkcs1));
    // The signature covers the plain UTF-8 bytes, not the ciphertext.
    string signature = Convert.ToBase64String(generatorKey.SignData(plain, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));

    var crypto = new CryptoService(_log, new Base64Helper(_log));
    crypto.SetPrivateKey(managerKey.ExportPkcs8PrivateKeyPem());
    crypto.SetSignPublicKey(generatorKey.ExportSubjectPublicKeyInfoPem());

    // The whole concatenated ciphertext goes in as one Base64 string and must come back as the
    // original text.
    Assert.Equal(text, crypto.DecryptTextWithPrivateKey(Convert.ToBase64String(cipher.ToArray())));
    Assert.True(crypto.ValidateSignWithPublicKey(text, signature));
    // Changing one value changes the signed bytes, so the same signature no longer verifies.
    Assert.False(crypto.ValidateSignWithPublicKey(text.Replace("\"Type\":1", "\"Type\":3"), signature));
  }
}
