/*
 * Holds the list of PropertyTemplate entries from a successful answer, next to the members
 * inherited from ApiResponseObject.
 */
using Evdanor.Helper.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/dms/v2/property-templates.
    /// </summary>
    internal class GetPropertyTemplatesResponse200 : ApiResponseObject
    {
        public List<PropertyTemplate> PropertyTemplates { get; set; }
    }
}
