using System.Reflection;
using Evdanor.Helper.Models;

// Namespace of the interfaces LinkHelper imports (Evdanor.Helper.Interfaces).
namespace Evdanor.Helper.Interfaces
{
  /// <summary>
  /// The public members of LinkHelper: copy an embedded .lnk file, create a shortcut, read a
  /// shortcut's target.
  /// </summary>
  public interface ILinkHelper
  {
    bool CopyLink(string linkResourceName, string targetPath);
    bool CopyLink(Assembly assembly, string resourceNameSpace, string linkResourceName, string targetPath);
    void CreateLink(LinkFile linkFile);
    void CreateLink(string fileName, string linkTarget, string linkTargetArgument, string linkWorkingDirectory, string linkDescription, string linkHotKey, string linkIconLocation);
    string GetLinkTarget2(string linkFile);
  }
}
