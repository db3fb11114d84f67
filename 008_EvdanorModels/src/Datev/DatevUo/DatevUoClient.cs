/*
 * A DATEV Unternehmen online client with consultant number, id, name, document types and services.
 * DatevUoDocumentTypes is a public field while Services is a property, and the constructor creates
 * both lists empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevUo;

public class DatevUoClient
{
    public string ClientNumber { get; set; }
    public string ConsultantNumber { get; set; }
    public string Id { get; set; }
    public string Name { get; set; }
    public List<DatevUoDocumentType> DatevUoDocumentTypes;
    public List<DatevClientService> Services { get; set; }

    public DatevUoClient()
    {
        DatevUoDocumentTypes = new List<DatevUoDocumentType>();
        Services = new List<DatevClientService>();
    }

    /// <summary>
    /// Reads Count on both lists without a null check, so it throws if either is set to null.
    /// </summary>
    public override string ToString()
    {
        return
            $"DatevUoClient - Id: '{Id}', ClientNumber: '{ClientNumber}', ConsultantNumber: '{ConsultantNumber}', Name: " +
            $"'{Name}', DatevUoDocumentTypes: {DatevUoDocumentTypes.Count}, Services: {Services.Count}";
    }
}
