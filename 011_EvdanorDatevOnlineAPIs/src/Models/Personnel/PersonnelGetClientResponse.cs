/*
 * Extends the helper library's response base with a list of personnel clients.
 */
using System.Collections.Generic;
using Evdanor.Helper.Models;

namespace Evdanor.Datev.OnlineAPIs.Models.Personnel;

internal class PersonnelGetClientResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public List<ApiPersonnelClient> PersonnelClients;
}
