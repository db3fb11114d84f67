/*
 * Public view of one uploaded file with the same fields as DatevApiFile but no JSON attributes.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class AccountingDocumentsFile
{
    public string? Id { get; set; }
    public string? Name { get; set; }
    public int Size { get; set; }
    public string? UploadDate { get; set; }
    public string? MediaType { get; set; }
}
