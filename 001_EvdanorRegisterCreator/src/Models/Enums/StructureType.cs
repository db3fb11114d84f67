/*
 * Structure kinds a register can be built for. The Description attributes hold display names, and
 * the last four members carry none.
 */
using System.ComponentModel;

namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum StructureType
    {
        [Description("DATEV Unternehmen online")]
        DatevUo,

        [Description("DATEV Meine Steuern")]
        DatevMyTaxes,

        [Description("DATEV DMS")]
        DatevDms,

        [Description("Agenda")]
        Agenda,

        [Description("DATEV Personalakte")]
        DatevPersonalAkte,

        [Description("CSVToRegister")]
        CsvToRegister,

        AnnualToc,

        MyTaxesToc,

        Custom,

        Invalid
    }
}
