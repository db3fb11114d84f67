/*
 * One release's text tagged with a System.Version; a null Version prints as empty in ToString.
 */
using System;

namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class ReleaseNote
    {
        public string ReleaseNotesText { get; set; }

        public Version Version { get; set; }

        public override string ToString()
        {
            return $"ReleaseNote - Version: {Version}, ReleaseNotesText: {ReleaseNotesText}";
        }
    }
}
