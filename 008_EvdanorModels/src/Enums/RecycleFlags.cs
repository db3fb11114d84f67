/*
 * Bit flags on uint, combinable with |, e.g. 1|2|4 = 7 for all three.
 */
using System;

namespace Evdanor.Models.Enums
{
    [Flags()]
    public enum RecycleFlags : uint
    {
        SHERB_NOCONFIRMATION = 0x00000001,
        SHERB_NOPROGRESSUI = 0x00000002,
        SHERB_NOSOUND = 0x00000004,
    }
}
