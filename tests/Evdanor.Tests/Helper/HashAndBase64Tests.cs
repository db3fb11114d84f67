/*
 * Checks the hash and Base64 helpers on the same content given as text, bytes and a file. Md5 of a
 * string returns uppercase hex while Md5File returns lowercase. The SHA-256 of the text bytes and
 * of the file must agree.
 */
using System.Text;
using Evdanor.Helper.Helpers;
using Evdanor.Logging;
using Xunit;

namespace Evdanor.Tests.Helper;

public class HashAndBase64Tests
{
  [Fact]
  public void HashHelperHashesTextBytesAndFiles()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string file = Path.Combine(directory, "abc.txt");
    File.WriteAllText(file, "abc");
    using var log = new Logger(directory, "hash");
    var hashHelper = new HashHelper(log);

    Assert.Equal("900150983CD24FB0D6963F7D28E17F72", hashHelper.Md5("abc"));
    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", hashHelper.Md5File(file));
    string sha = "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD";
    Assert.Equal(sha, hashHelper.Sha256(Encoding.ASCII.GetBytes("abc")));
    Assert.Equal(sha, hashHelper.Sha256File(file));
    // A missing file gives false and an empty hash instead of an exception.
    Assert.False(hashHelper.TrySha256File(Path.Combine(directory, "missing.txt"), out string hash));
    Assert.Equal(string.Empty, hash);
  }

  [Fact]
  public void Base64HelperEncodesAndDecodesTextAndFiles()
  {
    string directory = Directory.CreateTempSubdirectory().FullName;
    string source = Path.Combine(directory, "beleg.bin");
    // Bytes 250 and 255 are not valid UTF-8, so the file path has to work on raw bytes.
    byte[] content = { 0, 1, 2, 250, 255 };
    File.WriteAllBytes(source, content);
    using var log = new Logger(directory, "base64");
    var base64Helper = new Base64Helper(log);

    Assert.Equal("SGk=", base64Helper.Base64EncodeText("Hi"));
    // Umlauts and ß round-trip, so encoding and decoding use the same multi-byte text encoding.
    Assert.Equal("Grüße", base64Helper.Base64DecodeText(base64Helper.Base64EncodeText("Grüße")));
    string encoded = base64Helper.Base64EncodeFile(source);
    // The file encoding equals Convert.ToBase64String of the raw bytes.
    Assert.Equal(Convert.ToBase64String(content), encoded);
    string copy = Path.Combine(directory, "copy.bin");
    // Decoding writes the bytes to the given path, where they are read back and compared.
    base64Helper.Base64DecodeFile(encoded, copy);
    Assert.Equal(content, File.ReadAllBytes(copy));
  }
}
