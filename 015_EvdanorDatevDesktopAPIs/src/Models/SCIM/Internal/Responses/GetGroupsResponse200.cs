using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/iam/v1/Groups.
    /// </summary>
    internal class GetGroupsResponse200 : ApiResponseObject
    {
        public List<ScimDatevGroup> DatevGroups { get; set; }
    }
}
