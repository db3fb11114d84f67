/*
 * One error entry with code, request id, description and URI, all optional strings.
 */
using Newtonsoft.Json;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class AccountingDocumentsError
{
    public string? Error { get; set; }
    public string? RequestId { get; set; }
    public string? ErrorDescription { get; set; }
    public string? ErrorUri { get; set; }
}
