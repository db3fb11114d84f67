/*
 * Describes a link by name and target enums, with an optional resource name, raw content bytes and
 * a hash. ToString leaves out the content and the resource name.
 */
using Evdanor.Helper.Models.Enums;

namespace Evdanor.Helper.Models
{
    public class EvdanorLink
    {
        public EvdanorLinkName LinkName { get; set; }
        public EvdanorLinkTarget LinkTarget { get; set; }
        public string ResourceName { get; set; }
        public byte[] LinkContent { get; set; }
        public string Hash { get; set; }

        public EvdanorLink()
        {

        }
        /// <summary>
        /// A two-argument call binds here rather than to the overload below, because C# prefers the
        /// candidate with no defaults filled in. Hash and ResourceName therefore stay null instead
        /// of taking that overload's defaults.
        /// </summary>
        public EvdanorLink(EvdanorLinkName linkName, EvdanorLinkTarget linkTarget)
        {
            this.LinkName = linkName;
            this.LinkTarget = linkTarget;
        }
        public EvdanorLink(EvdanorLinkName linkName, EvdanorLinkTarget linkTarget, string hash = "", string resourceName = "")
        {
            this.LinkName = linkName;
            this.LinkTarget = linkTarget;
            this.Hash = hash;
            this.ResourceName = resourceName;
        }

        public override string ToString()
        {
            return $"EvdanorLink - LinkName: {LinkName}, LinkTarget: {LinkTarget}, Hash: {Hash}";
        }
    }
}
