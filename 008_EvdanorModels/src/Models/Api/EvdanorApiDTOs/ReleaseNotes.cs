/*
 * Holds release notes in a list that starts initialized. ToFormattedString separates entries with
 * a blank line. ToString prefixes each entry with "- ", giving "ReleaseNotes:\r\n- A\r\n- B".
 */
using System.Collections.Generic;

namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class ReleaseNotes
    {
        public List<ReleaseNote> ReleaseNoteItems { get; set; } = new List<ReleaseNote>();

        public string ToFormattedString()
        {
            return string.Join("\r\n\r\n", ReleaseNoteItems);
        }

        public override string ToString()
        {
            return "ReleaseNotes:\r\n- " + string.Join("\r\n- ", ReleaseNoteItems);
        }
    }
}
