/*
 * Wraps the posted document's details in DocumentResponse, which is created empty at construction
 * so it starts non-null.
 */
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;

internal class AccountingDocumentsPostDocumentResponse : ApiResponseObject
{
    public DatevApiDocumentResponse DocumentResponse { get; set; }

    public AccountingDocumentsPostDocumentResponse()
    {
        DocumentResponse = new DatevApiDocumentResponse();
    }
}
