/*
 * Success body listing document types; the list stays null until it is set.
 */
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;

namespace Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;

internal class GetDocumentTypesResponse : ApiResponseObject
{
    public List<DatevApiDocumentType>? DocumentTypes { get; set; }
}
