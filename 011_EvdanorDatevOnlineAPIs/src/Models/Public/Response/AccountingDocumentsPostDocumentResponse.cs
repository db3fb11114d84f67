/*
 * Result of posting a document: its id, files, document type and note, any of which may be null.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;
public class AccountingDocumentsPostDocumentResponse : DatevResponseObject
{
    public string? Id { get; set; }
    public List<AccountingDocumentsFile>? Files { get; set; }
    public string? DocumentType { get; set; }
    public string? Note { get; set; }
}
