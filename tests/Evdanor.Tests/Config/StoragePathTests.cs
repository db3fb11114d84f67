/*
 * Resolves PathType values to folders. The log and local-data types lie under the user's
 * LocalApplicationData. The user-storage types follow the root given to SetUserStoragePath.
 * Optional flags add a trailing separator, create the folder or lower-case the path.
 */
using Evdanor.Config.Configuration;
using Xunit;

namespace Evdanor.Tests.Config;

public class StoragePathTests
{
  [Fact]
  public void IndexCreatorFoldersLieInLocalApplicationData()
  {
    string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
    var storagePath = new StoragePath();

    // App's logger folder and SupportViewModel's upload folder are the same folder.
    string logFolder = storagePath.GetPath(PathType.LocalApplicationData, "Evdanor.IndexCreator.LogFiles");
    Assert.Equal(Path.Combine(localAppData, "Evdanor.IndexCreator.LogFiles"), logFolder);
    // With these two flags the same folder comes back with a trailing separator.
    Assert.Equal(logFolder + Path.DirectorySeparatorChar,
                 storagePath.GetPath(PathType.Log, "Evdanor.IndexCreator.LogFiles", true, false));
    // Without a name, the Log type is the LocalApplicationData folder itself.
    Assert.Equal(localAppData, storagePath.GetPath(PathType.Log));
  }

  [Fact]
  public void UserStorageFoldersFollowTheSetRootAndAreCreatedOnRequest()
  {
    string root = Directory.CreateTempSubdirectory().FullName;
    var storagePath = new StoragePath();
    storagePath.SetUserStoragePath(root);

    string config = storagePath.GetPath(PathType.EvdanorConfig, true, true);
    // This call yields the root plus "Evdanor" with a trailing separator, and the folder exists
    // afterwards.
    Assert.Equal(Path.Combine(root, "Evdanor") + Path.DirectorySeparatorChar, config);
    Assert.True(Directory.Exists(config));

    // lowerPathName lowers the whole path, root included.
    Assert.Equal(Path.Combine(root, "evdanor.LogFiles").ToLower(), storagePath.GetPath(PathType.LogFiles, lowerPathName: true));
    Assert.Equal(Path.Combine(root, "evdanor.Transfer", "Token"), storagePath.GetPath(PathType.AgendaTransferToken));
    // The profile path is the Token folder plus the profile name, the same folder as the other
    // token type at 769. createPath makes it exist.
    Assert.Equal(Path.Combine(root, "evdanor.Transfer", "Token", "p1"),
                 storagePath.GetProfilePath("p1", PathType.EvdanorTransferToken, createPath: true));
    Assert.True(Directory.Exists(Path.Combine(root, "evdanor.Transfer", "Token", "p1")));
  }
}
