/*
 * A DATEV Unternehmen online consultant with its clients. The list is created empty, and ToString
 * throws if it is later set to null.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevUo;

public class DatevUoConsultant
{
    public string ConsultantNumber;
    public List<DatevUoClient> DatevUoClients;

    public DatevUoConsultant()
    {
        DatevUoClients = new List<DatevUoClient>();
    }

    public override string ToString()
    {
        return $"DatevUoConsultant - ConsultantNumber: '{ConsultantNumber}', Clients: {DatevUoClients.Count}";
    }
}
