using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/iam/v1/Users/me.
    /// </summary>
    internal class GetUsersMeResponse200 : ApiResponseObject
    {
        public ScimDatevUser DatevUser { get; set; }
    }
}
