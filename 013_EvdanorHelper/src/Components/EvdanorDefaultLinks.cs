/*
 * Keeps a fixed in-memory catalog of shortcut (.lnk) definitions, each keyed by link name plus
 * link target. It compares on-disk link files with the catalog and writes link bytes to disk.
 * Construction first resolves its dependencies, falling back to concrete defaults for any that
 * were not passed in, and then fills the catalog, so lookups work as soon as the constructor
 * returns. Differences are found by comparing SHA-256 hashes of the file's bytes and of the link's
 * content. That content is taken from the link object itself, or else loaded as a resource from
 * the entry assembly under a fixed namespace.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums;
using Evdanor.Helper.Wrapper;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Components
{
    // ReSharper disable once InconsistentNaming
    public class EvdanorDefaultLinks : IEvdanorDefaultLinks
    {
        /// <summary>
        /// Namespace prefix handed to the resource loader together with a link's resource name
        /// whenever the entry assembly is searched for link bytes.
        /// </summary>
        private const string LINKS_RESOURCE_NAME_SPACE = "EvdaNor.Resources.Links";

        private readonly ILogger _log;
        /// <summary>
        /// Not readonly, because InitDependencies assigns a default implementation to this field
        /// and the next two when the one-argument constructor leaves them null.
        /// </summary>
        private IResourceFileUtil _resourceFileUtil;
        private IHashHelper _hashHelper;
        private IFileWrapper _fileWrapper;

        /// <summary>
        /// Filled once by CreateDefaultLinks. A name is not unique on its own (EvdanorTransfer
        /// appears under both Autostart and Desktop), so lookups match on name and target together
        /// and take the first hit.
        /// </summary>
        private readonly List<EvdanorLink> _defaultLinks = new List<EvdanorLink>();

        /// <summary>
        ///     Ctor
        /// </summary>
        /// <param name="logger"></param>
        public EvdanorDefaultLinks(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            // Runs after _log is assigned, because dependency setup and catalog creation both use
            // the logger.
            Init();
        }

        /// <summary>
        ///     Ctor
        /// </summary>
        public EvdanorDefaultLinks(ILogger logger, IResourceFileUtil resourceFileUtil, IHashHelper hashHelper, IFileWrapper fileWrapper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _resourceFileUtil = resourceFileUtil ?? throw new Exception("IResourceFileUtil not initialized!");
            _hashHelper = hashHelper ?? throw new Exception("IHashHelper not initialized!");
            _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
            // All three dependencies are already non-null here, so InitDependencies keeps the
            // injected instances and only the catalog is built.
            Init();
        }

        private void Init()
        {
            // Dependencies must be resolved before the catalog is built.
            InitDependencies();
            CreateDefaultLinks();
        }

        /// <summary>
        /// Only replaces fields that are still null, so injected implementations win over the
        /// defaults.
        /// </summary>
        private void InitDependencies()
        {
            // ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
            if (_resourceFileUtil == null)
            {
                _resourceFileUtil = new ResourceFileUtil(_log);
            }

            // ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
            if (_hashHelper == null)
            {
                _hashHelper = new HashHelper(_log);
            }

            // ReSharper disable once ConvertIfStatementToNullCoalescingAssignment
            if (_fileWrapper == null)
            {
                _fileWrapper = new FileWrapper();
            }
        }

        private void CreateDefaultLinks()
        {
            _log.Info($"CreateDefaultLinks()");

            // Autostart Links
            var autostartOk = new EvdanorLink(EvdanorLinkName.DesktopOk, EvdanorLinkTarget.Autostart, "", "Autostart-evdanor.DesktopOk.lnk");
            var autostartPin = new EvdanorLink(EvdanorLinkName.EvdanorPin, EvdanorLinkTarget.Autostart, "", "Autostart-evdanor.Pin.lnk");
            var autostartDpi = new EvdanorLink(EvdanorLinkName.SetDpi, EvdanorLinkTarget.Autostart, "", "Autostart-evdanor.SetDpi.lnk");
            var autostartTransfer = new EvdanorLink(EvdanorLinkName.EvdanorTransfer, EvdanorLinkTarget.Autostart, "", "Autostart-evdanor.Transfer.lnk");
            _defaultLinks.Add(autostartOk);
            _defaultLinks.Add(autostartPin);
            _defaultLinks.Add(autostartDpi);
            _defaultLinks.Add(autostartTransfer);

            // Desktop Links
            var desktopLinkX64 = new EvdanorLink(EvdanorLinkName.EvdanorX64, EvdanorLinkTarget.Desktop, "", "Desktop-evdanor-x64.lnk");
            var desktopLinkX86 = new EvdanorLink(EvdanorLinkName.EvdanorX86, EvdanorLinkTarget.Desktop, "", "Desktop-evdanor-x86.lnk");
            var desktopLinkTransfer = new EvdanorLink(EvdanorLinkName.EvdanorTransfer, EvdanorLinkTarget.Desktop, "", "Desktop-evdanor.Transfer.lnk");
            _defaultLinks.Add(desktopLinkX64);
            _defaultLinks.Add(desktopLinkX86);
            _defaultLinks.Add(desktopLinkTransfer);

            // Start menu Links
            var startmenuDesktop = new EvdanorLink(EvdanorLinkName.AnyDesk, EvdanorLinkTarget.StartMenu, "", "Startmenu-AnyDesk.lnk");
            _defaultLinks.Add(startmenuDesktop);
        }

        /// <summary>
        /// Returns null when no catalog entry has this name/target pair.
        /// </summary>
        public EvdanorLink GetLink(EvdanorLinkName linkName, EvdanorLinkTarget linkTarget)
        {
            // Find link by LinkName and LinkTarget in evdanor default links
            return _defaultLinks.FirstOrDefault(l => l.LinkName == linkName && l.LinkTarget == linkTarget);
        }

        public bool IsLinkDifferent(string linkFile, EvdanorLinkName linkName, EvdanorLinkTarget linkTarget)
        {
            _log.Info($"IsLinkDifferent( linkFile: '{linkFile}', EvdanorLinkName: '{linkName}', EvdanorLinkTarget: '{linkTarget}' )");

            // Find link by LinkName and LinkTarget in evdanor default links
            var defaultEvdanorLink = _defaultLinks.FirstOrDefault(l => l.LinkName == linkName && l.LinkTarget == linkTarget);

            // An unknown name/target pair is reported as different (true) instead of throwing.
            if (defaultEvdanorLink == null)
            {
                _log.Error($"Error: '{linkName}' not found in evdanor default links");
                return true;
            }

            return IsLinkDifferent(linkFile, defaultEvdanorLink);
        }

        /// <summary>
        /// Either hash is null when reading or hashing fails. string.Equals treats two nulls as
        /// equal, so two failures give false, while one failure against a real hash gives true. The
        /// comparison ignores letter case, so hashes that differ only in case count as equal.
        /// </summary>
        public bool IsLinkDifferent(string linkFile, EvdanorLink evdanorLink)
        {
            _log.Info($"IsLinkDifferent( linkFile: '{linkFile}', evdanorLink: '{evdanorLink}') )");

            // Create hash for linkFile
            var linkFileHash = TryCreateLinkHash(linkFile);
            // Create hash for defaultEvdanorLink
            var defaultLinkHash = TryCreateLinkHash(evdanorLink);

            // Compare hash codes
            return !string.Equals(linkFileHash, defaultLinkHash, StringComparison.OrdinalIgnoreCase);
        }

        public bool CopyLink(EvdanorLink evdanorLink, string targetPath)
        {
            _log.Info($"CopyLink( evdanorLink: '{evdanorLink}', targetPath: '{targetPath}' )");

            // Get the link content from provided evdanorLink
            var linkContent = GetLinkContent(evdanorLink);
            // Content is null when the link is null or its resource cannot be loaded; nothing is
            // written then.
            if (linkContent == null)
                return false;

            // Copy link to path
            try
            {
                // Write errors are logged and turned into a false result.
                _fileWrapper.WriteAllBytes(targetPath, linkContent);
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
                return false;
            }

            return true;
        }

        public bool CopyLink(string linkResourceName, string targetPath)
        {
            _log.Info($"CopyLink( linkResourceName: '{linkResourceName}', targetPath: '{targetPath}' )");

            // Handling special assemblies like 'EvdanorStartup' which is not loadable by 'Assembly.GetEntryAssembly()'
            var entryAssembly = Assembly.GetEntryAssembly();

            // Always searches the fixed links namespace of the entry assembly.
            return CopyLink(entryAssembly, LINKS_RESOURCE_NAME_SPACE, linkResourceName, targetPath);
        }

        public bool CopyLink(Assembly assembly, string resourceNameSpace, string linkResourceName, string targetPath)
        {
            _log.Info($"CopyLink( linkResourceName: '{linkResourceName}', targetPath: '{targetPath}' )");

            var resourceContent = GetResourceContent(assembly, resourceNameSpace, linkResourceName);
            // Unlike the EvdanorLink overload, this write is not wrapped in try/catch, so an I/O
            // exception reaches the caller. Only a failed resource load yields false.
            if (resourceContent != null)
            {
                // Copy (write) the link to path
                _fileWrapper.WriteAllBytes(targetPath, resourceContent);
                return true;
            }
            else
            {
                _log.Error("failed to load link resource: " + linkResourceName);
            }
            return false;
        }

        private byte[]? GetLinkContent(EvdanorLink evdanorLink)
        {
            if (evdanorLink == null)
            {
                return null;
            }
            // Handling special assemblies like 'EvdanorStartup' which is not loadable by 'Assembly.GetEntryAssembly()'
            if (evdanorLink.LinkContent != null)
            {
                return evdanorLink.LinkContent;
            }

            // Reached only when the link carries no preloaded bytes; the link's ResourceName is
            // looked up in the entry assembly.
            var entryAssembly = Assembly.GetEntryAssembly();
            return GetResourceContent(entryAssembly, LINKS_RESOURCE_NAME_SPACE, evdanorLink.ResourceName);
        }

        private byte[]? GetResourceContent(Assembly assembly, string resourceNameSpace, string linkResourceName)
        {
            // The out value is used only when the loader reports success; otherwise the result is
            // null.
            if (_resourceFileUtil.TryLoadResourceFile(assembly, resourceNameSpace, linkResourceName, out byte[] resourceContent))
            {
                return resourceContent;
            }
            return null;
        }

        private string? TryCreateLinkHash(EvdanorLink evdanorLink)
        {
            _log.Info($"TryCreateLinkHash( linkName: '{evdanorLink.LinkName}' )");

            // Get the link content from provided evdanorLink
            var linkContent = GetLinkContent(evdanorLink);
            if (linkContent == null)
                return null;

            // Hashing errors are logged and reported as null, which IsLinkDifferent then compares
            // like any other value.
            try
            {
                // Create and return sha256-hash-code from resource bytes
                return _hashHelper.Sha256(linkContent);
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            return null;
        }

        private string? TryCreateLinkHash(string linkFile)
        {
            // A missing or unreadable file is caught below, logged, and yields null.
            _log.Info($"TryCreateLinkHash( linkName: '{Path.GetFileName(linkFile)}' )");
            try
            {
                // Read bytes from file
                var linkContent = File.ReadAllBytes(linkFile);
                // Create and return sha256-hash-code from file bytes
                return _hashHelper.Sha256(linkContent);
            }
            catch (Exception exception)
            {
                _log.Exception(exception);
            }

            return null;
        }
    }
}
