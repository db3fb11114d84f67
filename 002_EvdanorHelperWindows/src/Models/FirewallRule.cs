/*
 * Holds the settings of one firewall rule as plain properties, with nested enums for the
 * choice-valued fields.
 */
namespace Evdanor.Helper.Windows.Models
{
    public class FirewallRule
    {
        public enum EnumAction
        {
            Allow,
            Deny
        }

        public enum EnumEdgeTraversalPolicy
        {
            DeferToUser,
            Other
        }

        public enum EnumProfile
        {
            Any,
            Local,
            Domain,
            Public
        }

        public enum EnumProtocol
        {
            TCP,
            UDP
        }

        /// <summary>
        /// Unset enum properties take their first member, so a new rule starts as Allow,
        /// DeferToUser, Any and TCP.
        /// </summary>
        public EnumAction Action { get; set; }
        public string Description { get; set; }
        public string DisplayName { get; set; }
        public EnumEdgeTraversalPolicy EdgeTraversalPolicy { get; set; }
        public bool Enabled { get; set; }
        public EnumProfile Profile { get; set; }
        public string Program { get; set; }
        public EnumProtocol Protocol { get; set; }
    }
}
