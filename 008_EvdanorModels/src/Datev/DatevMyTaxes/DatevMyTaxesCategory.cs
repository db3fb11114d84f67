/*
 * A DATEV MyTaxes category holding sub-categories, a metadata key and a year. Every constructor
 * creates the sub-category list, so it starts empty rather than null. The name-only constructor
 * leaves Id null, and no constructor sets MetadataKey or Year, so Year stays 0.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesCategory
{
    public string Id { get; set; }
    public string MetadataKey { get; set; }
    public string Name { get; set; }
    public List<DatevMyTaxesSubCategory> SubCategories { get; set; }
    public int Year { get; set; }

    public DatevMyTaxesCategory()
    {
        SubCategories = new List<DatevMyTaxesSubCategory>();
    }

    public DatevMyTaxesCategory(string name)
    {
        Name = name;
        SubCategories = new List<DatevMyTaxesSubCategory>();
    }

    public DatevMyTaxesCategory(string name, string id)
    {
        Id = id;
        Name = name;
        SubCategories = new List<DatevMyTaxesSubCategory>();
    }

    public override string ToString()
    {
        // The ?. prints an empty count if SubCategories is later set to null.
        return $"DatevMyTaxesCategory - Name: '{Name}', MetadataKey: '{MetadataKey}', Year: '{Year}', SubCategories: {SubCategories?.Count}";
    }
}
