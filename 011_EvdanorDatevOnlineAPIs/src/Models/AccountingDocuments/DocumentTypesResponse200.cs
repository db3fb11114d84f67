/*
 * Adds the list of document types to the DatevApiResponse base type.
 */
using System.Collections.Generic;

namespace Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments
{
    internal class DocumentTypesResponse200: DatevApiResponse
    {
        public List<DatevApiDocumentType> ApiDocumentTypes { get; set; }
    }
}
