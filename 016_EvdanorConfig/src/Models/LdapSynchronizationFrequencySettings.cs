/*
 * Describes when directory synchronization runs: a start-up option, frequency, weekday, an hour
 * kept as a string, the last and next run times, and overwrite and delete switches. ToString lists
 * all of them on one line. The interpolated DateTime values use the current culture's format.
 */
using System;

namespace Evdanor.Config.Models
{
    public class LdapSynchronizationFrequencySettings
    {
        public LdapSyncAtStart LdapSyncAtStart { get; set; }
        public SynchronizationFrequency Frequency { get; set; }
        public DayOfWeek Day { get; set; }
        public DateTime LastUpdate { get; set; }
        public DateTime NextUpdate { get; set; }
        public bool Overwrite { get; set; }
        public bool DeleteInexistentUsers { get; set; }

        public string Hour { get; set; }

        public override string ToString()
        {
            return $"LdapSynchronizationFrequencySettings - LdapSyncAtStart: {LdapSyncAtStart}, Frequency: {Frequency}, Day: {Day}, Hour: {Hour}, LastUpdate: {LastUpdate}, NextUpdate: {NextUpdate}, Overwrite: {Overwrite}, DeleteInexistentUsers: {DeleteInexistentUsers}";
        }
    }
}
