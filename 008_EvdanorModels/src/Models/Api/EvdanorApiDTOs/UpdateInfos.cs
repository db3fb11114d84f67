/*
 * Version, optional build number and hint text of an update. ToString labels itself UpdateVersion
 * and prints a null BuildNumber as empty.
 */
using System;

namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class UpdateInfos
    {
        public Version Version { get; set; }

        public int? BuildNumber { get; set; }

        public string UpdateHints { get; set; }

        public override string ToString()
        {
            return $"UpdateVersion - Version: {Version}, BuildNumber: {BuildNumber}, UpdateHints: '{UpdateHints}'";
        }
    }
}
