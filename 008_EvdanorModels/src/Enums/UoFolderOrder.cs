/*
 * UO folder sort orders; Oldest = 2 has no German label.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums
{
    public enum UoFolderOrder
    {
        [Description("Unsortiert")]
        Unsorted = 0,

        [Description("Alphabetisch")]
        Alphabet = 1,
        Oldest = 2,
    }
}
