using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/iam/v1/Users.
    /// </summary>
    internal class GetUsersResponse200 : ApiResponseObject
    {
        public List<ScimDatevUser> DatevUsers { get; set; }
    }
}
