/*
 * Writes Windows shortcut (.lnk) files from embedded resources and reads a shortcut's target path
 * by parsing its binary layout. Resource loading goes through IResourceFileUtil, which is built
 * from the logger unless one is injected; CreateLink unpacks a LinkFile into the multi-argument
 * CreateLink overload.
 */
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Helper.Helpers;
using Evdanor.Logging;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.Helper.Windows.Helpers
{
  [Obsolete]
  public partial class LinkHelper : ILinkHelper
  {
    private readonly ILogger                _log;
    private readonly IResourceFileUtil      _resourceFileUtil;
    private          LinkFile               _linkFile;
    private          string                 LinkTargetHelper { get; set; }

    public LinkHelper(ILogger logger)
    {
      _log              = logger ?? throw new Exception("ILogger not initialized!");
      _resourceFileUtil = new ResourceFileUtil(_log);
    }

    public LinkHelper(ILogger logger, IResourceFileUtil resourceFileUtil)
    {
      _log              = logger ?? throw new Exception("ILogger not initialized!");
      _resourceFileUtil = resourceFileUtil ?? throw new Exception("IResourceFileUtil not initialized!");
    }

    /// <summary>
    /// Looks up the resource in the entry assembly under the fixed namespace
    /// 'EvdaNor.Resources.Links'.
    /// </summary>
    public bool CopyLink(string linkResourceName, string targetPath)
    {
      _log.Info($"CopyLink( linkResourceName: '{linkResourceName}', targetPath: '{targetPath}' )");
      Assembly assembly          = Assembly.GetExecutingAssembly();
      Assembly entryAssembly     = Assembly.GetEntryAssembly();
      string   resourceNameSpace = "EvdaNor.Resources.Links";

      return CopyLink(entryAssembly, resourceNameSpace, linkResourceName, targetPath);
    }

    public bool CopyLink(Assembly assembly, string resourceNameSpace, string linkResourceName, string targetPath)
    {
      _log.Info($"CopyLink( linkResourceName: '{linkResourceName}', targetPath: '{targetPath}' )");

      if (_resourceFileUtil.TryLoadResourceFile(assembly, resourceNameSpace, linkResourceName, out byte[] linkByteArr))
      {
        // WriteAllBytes replaces any existing file at targetPath; a missing resource only logs an
        // error and returns false.
        File.WriteAllBytes(targetPath, linkByteArr);
        return true;
      }
      else
      {
        _log.Error($"failed to load link resource: {linkResourceName}");
      }
      return false;
    }

    public void CreateLink(LinkFile linkFile)
    {
      CreateLink(linkFile.FileName, linkFile.LinkTarget, linkFile.LinkTargetArgument, linkFile.LinkWorkingDirectory, linkFile.LinkDescription, linkFile.LinkHotKeyString, linkFile.LinkIconLocation);
    }

    /// <summary>
    /// Walks the shell link binary layout without validation: it skips the header, then the item id
    /// list when flag bit 0 is set, and takes the path string from the LinkInfo block.
    /// </summary>
    public string GetLinkTarget2(string linkFile)
    {
      _log.Verbose($"GetLinkTarget2( linkFile: '{linkFile}' )");

      using (BinaryReader reader = new (File.OpenRead(linkFile)))
      {
        reader.ReadBytes(20); // Header
        uint linkFlags = reader.ReadUInt32();

        // HasLinkTargetIDList
        if ((linkFlags & 1) == 1)
        {
          // Skips the rest of the 76-byte header (20 + 4 + 52) before the two-byte id list length.
          reader.ReadBytes(52);
          ushort itemIdLength = reader.ReadUInt16();
          reader.ReadBytes((int)itemIdLength);
        }

        // Size of the LinkInfo block, counted from its own first byte.
        uint totalLinkSize = reader.ReadUInt32();

        reader.ReadBytes(12);

        uint linkTargetSize = reader.ReadUInt32();
        // linkTargetSize is used as an offset from the block's start; 20 bytes of the block (the
        // size, the 12 skipped bytes and this value) are already read, so an offset of 28 skips 8
        // more bytes.
        reader.ReadBytes((int)linkTargetSize - 20);
        // Reads up to two bytes before the block's end: a size of 120 and an offset of 28 give 90
        // bytes, decoded as UTF-8.
        uint   stringLength    = totalLinkSize - linkTargetSize - 2;
        byte[] linkTargetBytes = reader.ReadBytes((int)stringLength);
        return Encoding.UTF8.GetString(linkTargetBytes, 0, linkTargetBytes.Length);
      }
    }
  }
}
