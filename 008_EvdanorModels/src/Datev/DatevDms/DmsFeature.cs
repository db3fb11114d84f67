/*
 * DMS feature kinds with German display texts; DokAb is 0, Dms is 1.
 */
using System.ComponentModel;

namespace Evdanor.Models.Datev.DatevDms
{
    public enum DmsFeature
    {
        [Description("Dokumentenablage")]
        DokAb,
        [Description("Dokumenten Management System")]
        Dms
    }
}
