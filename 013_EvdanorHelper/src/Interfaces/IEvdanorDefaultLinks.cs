/*
 * Contract for finding a link by name and target, checking whether an existing link file differs
 * from it, and copying a link to a target path, either directly or from an assembly resource.
 */
using Evdanor.Helper.Models;
using Evdanor.Helper.Models.Enums;
using System.Reflection;

namespace Evdanor.Helper.Interfaces
{
    public interface IEvdanorDefaultLinks
    {
        EvdanorLink GetLink(EvdanorLinkName linkName, EvdanorLinkTarget linkTarget);
        bool IsLinkDifferent(string linkFile, EvdanorLinkName linkName, EvdanorLinkTarget linkTarget);
        bool IsLinkDifferent(string linkFile, EvdanorLink evdanorLink);
        bool CopyLink(EvdanorLink evdanorLink, string targetPath);
        bool CopyLink(string linkResourceName, string targetPath);
        bool CopyLink(Assembly assembly, string resourceNameSpace, string linkResourceName, string targetPath);
    }
}
