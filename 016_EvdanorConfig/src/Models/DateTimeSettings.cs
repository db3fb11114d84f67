/*
 * Holds whether the date and time are checked, plus a list of time servers. The constructor starts
 * the list empty, so entries can be added without a null check.
 */
using System.Collections.Generic;

namespace Evdanor.Config.Models
{
    public class DateTimeSettings
    {
        public bool CheckDateTime { get; set; } = true;
        public List<TimeServer> TimeServers { get; set; }


        public DateTimeSettings()
        {
            TimeServers = new List<TimeServer>();
        }
    }
}
