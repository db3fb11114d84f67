/*
 * A DATEV Unternehmen online document type: id, name, category and debit/credit identifier, all
 * strings.
 */
namespace Evdanor.Models.Datev.DatevUo;

public class DatevUoDocumentType
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Category { get; set; }
    public string DebitCreditIdentifier { get; set; }

    public override string ToString()
    {
        return
            $"DatevUoDocumentType - Id: '{Id}', Name: '{Name}', Category: '{Category}', DebitCreditIdentifier: '{DebitCreditIdentifier}'";
    }
}
