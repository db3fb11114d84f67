/*
 * TIFF creation modes; only Dynamic and Uniform carry German labels.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums
{
    public enum TiffCreationMode
    {
        [Description("Dynamisch")]
        Dynamic = 0,

        [Description("Einheitlich")]
        Uniform = 1,
        TwoOverImages = 2,
    }
}
