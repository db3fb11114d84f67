/*
 * Zips a folder with one Zip instance, then extracts it with a second instance while collecting
 * progress events. The test checks the content and the last event, and that extraction into a path
 * occupied by a file throws. Each instance is Init-ed with the archive path before use, and the
 * first is disposed before the second opens the archive.
 */
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging;
using Evdanor.Models.Enums;
using Evdanor.Models.EventArgs;
using Xunit;

namespace Evdanor.Tests.Helper;

public class ZipTests
{
  [Fact]
  public void ZipsAFolderAndUnzipsIt()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    string source = Directory.CreateDirectory(Path.Combine(root, "Belege")).FullName;
    File.WriteAllText(Path.Combine(source, "a.txt"), "first");
    File.WriteAllText(Path.Combine(source, "b.txt"), "second");
    string zipFile = Path.Combine(root, "belege.zip");
    string target = Path.Combine(root, "out");

    using var log = new Logger(root, "zip");
    using (var zip = new Zip(log, new FileWrapper()))
    {
      zip.Init(zipFile);
      // The folder itself becomes the top-level entry, so the files land under out/Belege.
      zip.AddDirectory(source);
    }

    var events = new List<ExtractProgressEventArgs>();
    using (var zip = new Zip(log, new FileWrapper()))
    {
      zip.Init(zipFile);
      zip.ExtractProgress += (_, e) => events.Add(e);
      zip.ExtractToDirectory(target);
    }

    Assert.Equal("first", File.ReadAllText(Path.Combine(target, "Belege", "a.txt")));
    Assert.Equal("second", File.ReadAllText(Path.Combine(target, "Belege", "b.txt")));
    // The final event marks the end of extract-all and counts both entries.
    Assert.Equal(ZipProgressEventType.ExtractingAfterExtractAll, events.Last().EventType);
    Assert.Equal(2, events.Last().EntriesExtracted);

    // A target that cannot be written (here a file in place of the folder) must fail the extraction.
    string blocked = Path.Combine(root, "blocked");
    // An empty file named blocked occupies the target path.
    File.WriteAllText(blocked, "");
    using (var zip = new Zip(log, new FileWrapper()))
    {
      zip.Init(zipFile);
      Assert.ThrowsAny<IOException>(() => zip.ExtractToDirectory(blocked));
    }
  }
}
