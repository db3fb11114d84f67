/*
 * A DATEV MyTaxes sub-category with an id and a name.
 */
namespace Evdanor.Models.Datev.DatevMyTaxes;

public class DatevMyTaxesSubCategory
{
    public string Id { get; set; }
    public string Name { get; set; }

    public DatevMyTaxesSubCategory()
    {
    }

    public DatevMyTaxesSubCategory(string id, string name)
    {
        Id = id;
        Name = name;
    }

    public override string ToString()
    {
        return $"DatevMyTaxesSubCategory - Id: '{Id}', Name: '{Name}'";
    }
}
