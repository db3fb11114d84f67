/*
 * Service start types whose Description holds the text form, for example delayed-auto for
 * DelayedAuto; Boot, not Auto, is value 0.
 */
using System.ComponentModel;

namespace Evdanor.Helper.Models.Enums
{
    public enum ScStartType
    {
        [Description("boot")]
        Boot,
        [Description("system")]
        System,
        [Description("auto")]
        Auto,
        [Description("demand")]
        Demand,
        [Description("disabled")]
        Disabled,
        [Description("delayed-auto")]
        DelayedAuto
    }
}
