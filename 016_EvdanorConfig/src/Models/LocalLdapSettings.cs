/*
 * Defines the local settings tree: LocalSettings groups LDAP connection, LDAP synchronization,
 * target and program sections, each nullable, so readers must check every level before use. Most
 * values inside are nullable as well, which keeps an absent value apart from false or zero. Two
 * further types wrap a DmsServer entry inside a transfer configuration.
 */
namespace Evdanor.Config.Models
{
    public class LocalSettings
    {
        public LocalLdapSettings? LocalLdapSettings { get; set; }
        public LocalLdapSynchronizationSettings? LocalLdapSynchronizationSettings { get; set; }
        public LocalTargetSettings? LocalTargetSettings { get; set; }
        public LocalProgramSettings? LocalProgramSettings { get; set; }
    }

    public class LocalLdapSettings
    {
        public string? Domain { get; set; }

        public string? Username { get; set; }

        public string? Password { get; set; }

        /// <summary>
        /// Null here stays distinct from port 0 or from SSL switched off.
        /// </summary>
        public int? Port { get; set; }

        public bool? UseSsl { get; set; }

        public string? GroupName { get; set; }

        public string? OrganizationalUnit { get; set; }

        public string? LdapServiceImplementation { get; set; }
    }

    public class LocalLdapSynchronizationSettings
    {
        public LdapSyncAtStart? LdapSyncAtStart { get; set; }
        public SynchronizationFrequency? Frequency { get; set; }
        public DayOfWeek? Day { get; set; }
        /// <summary>
        /// Hour is kept as text rather than a number, and this type does not check its format.
        /// </summary>
        public string? Hour { get; set; }
        public bool? Overwrite { get; set; }
        public bool? DeleteInexistentUsers { get; set; }
    }

    public class LocalTargetSettings
    {
        public LocalDmsTargetSettings? LocalDmsTargetSettings { get; set; }
    }

    public class LocalDmsTargetSettings
    {
        /// <summary>
        /// TargetPathId is not nullable, so a missing value reads as 0.
        /// </summary>
        public int TargetPathId { get; set; }
        public string? Username { get; set; }

        public string? Password { get; set; }
    }

    public class LocalProgramSettings
    {
        /// <summary>
        /// Location is a public field, not a property.
        /// </summary>
        public string? Location;
    }

    public class LocalTransferConfigSettings
    {
        public LocalDatevDmsSettings? LocalDatevDmsSettings { get; set; }
    }

    public class LocalDatevDmsSettings
    {
        public Evdanor.Models.Datev.DatevDms.DmsServer? DmsServer1 { get; set; }
    }

}
