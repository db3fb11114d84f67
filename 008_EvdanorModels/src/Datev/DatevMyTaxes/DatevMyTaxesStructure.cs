/*
 * Top of the DATEV MyTaxes tree: a list of consultants, created empty by the constructor.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesStructure
{
    public List<DatevMyTaxesConsultant> DatevMyTaxesConsultants { get; set; }

    public DatevMyTaxesStructure()
    {
        DatevMyTaxesConsultants = new List<DatevMyTaxesConsultant>();
    }

    public override string ToString()
    {
        return $"DatevMyTaxesStructure - Consultants: {DatevMyTaxesConsultants?.Count}";
    }
}
