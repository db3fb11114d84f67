/*
 * Pairs the helper library's response base with the parsed health status.
 */
using Evdanor.Helper.Models;

namespace Evdanor.Datev.OnlineAPIs.Models.Personnel;

internal class PersonnelGetHealthResponse : Evdanor.Helper.Models.ApiResponseObject
{
    public ApiPersonnelHealth PersonnelHealth;
}
