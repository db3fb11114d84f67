/*
 * Windows feature update versions with Unknown at 0; each Description holds the version label, for
 * example 20H2 for V20H2.
 */
using System.ComponentModel;

namespace Evdanor.Helper.Models.Enums.Windows
{
    /// <summary>
    /// Versionen werden anhand der Selbstdefinition angelegt: https://docs.microsoft.com/de-de/windows-hardware/design/minimum/minimum-hardware-requirements-overview
    /// </summary>
    public enum WindowsVersion
    {
        /// <summary>
        /// Members after Unknown are declared oldest first, so numeric values rise with the
        /// release: V1507 is 1 and V25H2 is 17.
        /// </summary>
        Unknown = 0,
        [Description("1507")]
        V1507,
        [Description("1511")]
        V1511,
        [Description("1607")]
        V1607,
        [Description("1703")]
        V1703,
        [Description("1709")]
        V1709,
        [Description("1803")]
        V1803,
        [Description("1809")]
        V1809,
        [Description("1903")]
        V1903,
        [Description("1909")]
        V1909,
        [Description("2004")]
        V2004,
        [Description("20H2")]
        V20H2,
        [Description("21H1")]
        V21H1,
        [Description("21H2")]
        V21H2,
        [Description("22H2")]
        V22H2,
        [Description("23H2")]
        V23H2,
        [Description("24H2")]
        V24H2,
        [Description("25H2")]
        V25H2
    }
}
