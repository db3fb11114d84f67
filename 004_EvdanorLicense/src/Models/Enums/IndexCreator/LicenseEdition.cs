/*
 * Editions of an index creator license, each with a display Description attribute.
 */
using System.ComponentModel;

namespace Evdanor.License.Models.Enums.IndexCreator
{
    public enum LicenseEdition
    {
        [Description("DATEV Standard")]
        Standard,

        [Description("DATEV Unlimited")]
        Unlimited
    }
}
