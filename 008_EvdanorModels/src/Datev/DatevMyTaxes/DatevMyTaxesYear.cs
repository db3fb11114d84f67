/*
 * One tax year of a DATEV MyTaxes client, with its categories, last update time and addable flag.
 * The category list starts empty.
 */
using System;
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesYear
{
    public bool isAddable { get; set; }
    public int TaxYear { get; set; }
    public List<DatevMyTaxesCategory> Categories { get; set; }
    public DateTime LastUpdate { get; set; }

    public DatevMyTaxesYear()
    {
        Categories = new List<DatevMyTaxesCategory>();
    }

    public override string ToString()
    {
        return $"DatevMyTaxesYear - TaxYear: '{TaxYear}', Categories: {Categories?.Count}";
    }
}
