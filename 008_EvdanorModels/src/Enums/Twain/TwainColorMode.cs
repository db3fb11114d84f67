/*
 * Scan color modes with German short labels; the values are 0, 1 and 3, skipping 2.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Twain
{
    public enum TwainColorMode
    {
        [Description("SW")]
        BlackWhite = 0,

        [Description("GRAU")]
        Gray = 1,

        [Description("FARBE")]
        Color = 3
    }
}
