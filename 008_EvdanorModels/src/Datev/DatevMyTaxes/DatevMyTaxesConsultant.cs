/*
 * A DATEV MyTaxes consultant, stored as a string number, with the clients beneath it; the client
 * list starts empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesConsultant
{
    public string ConsultantNumber;
    public List<DatevMyTaxesClient> DatevMyTaxesClients;

    public DatevMyTaxesConsultant()
    {
        DatevMyTaxesClients = new List<DatevMyTaxesClient>();
    }

    public override string ToString()
    {
        return $"DatevMyTaxesConsultant - ConsultantNumber: '{ConsultantNumber}', Clients: {DatevMyTaxesClients?.Count}";
    }
}
