/*
 * Adds a list of error entries to DatevResponseObject; the constructor starts it empty, so the
 * list is non-null on creation.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Models.Public.Response;

public class AccountingDocumentsErrorResponse : DatevResponseObject
{
    public List<AccountingDocumentsError> Errors { get; set; }

    public AccountingDocumentsErrorResponse()
    {
        Errors = new List<AccountingDocumentsError>();
    }
}
