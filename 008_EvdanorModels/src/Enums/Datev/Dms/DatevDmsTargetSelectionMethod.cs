/*
 * How a DMS target is picked, with German Description labels for display.
 */
using System.ComponentModel;

namespace Evdanor.Models.Enums.Datev.Dms
{
    public enum DatevDmsTargetSelectionMethod
    {
        [Description("Manuelle Auswahl")]
        DomainFolderRegister = 0,

        [Description("Ablage-Knigge")]
        PropertyTemplates = 1
    }
}
