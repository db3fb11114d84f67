/*
 * A DATEV MyTaxes client identified by consultant, client and base number, with its tax years and
 * the years that can still be added. Its Id is built from the three numbers and then cached.
 * Changing a number after the first read therefore does not change Id.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesClient
{
    private string _id;
    
    public int ConsultantNumber { get; set; }
    public int ClientNumber { get; set; }
    public int BaseNumber { get; set; }
    public string ClientZmoid { get; set; }
    
    public string Id
    {
        // When _id is null or empty, the getter builds "Consultant-Client-Base" and stores it; for
        // example 12345, 10001 and 0 give "12345-10001-0". Later reads return the stored value.
        // Setting Id to null or "" makes the next read rebuild it from the current numbers.
        get => string.IsNullOrEmpty(_id) ? _id = $"{ConsultantNumber.ToString()}-{ClientNumber.ToString()}-{BaseNumber.ToString()}" : _id;
        set => _id = value;
    }
    public string Name { get; set; }
    public List<DatevMyTaxesYear> TaxYears { get; set; }
    public List<int> AddableTaxYears { get; set; }
    
    public DatevMyTaxesClient()
    {
        TaxYears = new List<DatevMyTaxesYear>();
        AddableTaxYears = new List<int>();
    }

    public override string ToString()
    {
        // The DATEV-Id part is rebuilt from the current numbers. Reading Id here also caches the
        // composite if it was still unset.
        return
            $"DatevMyTaxesClient - DATEV-Id: '{ConsultantNumber}-{ClientNumber}-{BaseNumber}'; Id: '{Id}', Name: '{Name}', " +
            $"TaxYears.Count: {TaxYears?.Count}, AddableTaxYears: '{string.Join(", ", AddableTaxYears ?? new List<int>())}'";
    }
}
