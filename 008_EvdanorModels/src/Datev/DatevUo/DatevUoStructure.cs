/*
 * Top of the DATEV Unternehmen online tree: a list of consultants, created empty and counted
 * null-tolerantly in ToString.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevUo;

public class DatevUoStructure
{
    public List<DatevUoConsultant> DatevUoConsultants;

    public DatevUoStructure()
    {
        DatevUoConsultants = new List<DatevUoConsultant>();
    }

    public override string ToString()
    {
        return $"DatevUoStructure - Consultants: {DatevUoConsultants?.Count}";
    }
}
