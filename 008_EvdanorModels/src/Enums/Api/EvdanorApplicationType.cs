/*
 * Short application codes numbered implicitly from SBK = 0 to SBN = 7, each with a display product
 * name in its Description.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Api
{
    public enum EvdanorApplicationType
    {
        [Description("evdanor.")]
        SBK,

        [Description("evdanor. Mandant connect")]
        SBM,

        [Description("evdanor. Transfer")]
        SBT,

        [Description("evdanor. IndexCreator")]
        SBIC,

        [Description("evdanor. Status")]
        SBS,

        [Description("evdanor. Update")]
        SBU,

        /// <summary>
        /// PB = 6 carries a separate product name.
        /// </summary>
        [Description("printerbox.")]
        PB,

        [Description("evdanor. Notar")]
        SBN
    }
}
