/*
 * Windows edition variants whose Description gives the display text, for example Pro For
 * Workstations for ProForWorkstations.
 */
using System.ComponentModel;

namespace Evdanor.Helper.Models.Enums.Windows
{
    public enum WindowsEditionExtension
    {
        /// <summary>
        /// Has no Description, so code reading that attribute must handle its absence for this
        /// member.
        /// </summary>
        Unknown = 0,
        [Description("Home")]
        Home,
        [Description("Pro")]
        Pro,
        [Description("Business")]
        Business,
        [Description("Education")]
        Education,
        [Description("Enterprise")]
        Enterprise,
        [Description("Pro For Workstations")]
        ProForWorkstations,
        [Description("Pro For Education")]
        ProForEducation,
        [Description("S")]
        S,
        [Description("SE")]
        SE,
        [Description("Enterprise LTSC")]
        EnterpriseLtsc,
        [Description("IoT Core")]
        IoTCore,
        [Description("IoT Enterprise")]
        IoTEnterprise
    }
}
