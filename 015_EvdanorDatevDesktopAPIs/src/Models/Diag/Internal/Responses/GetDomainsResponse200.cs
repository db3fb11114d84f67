using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.Diag.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/diagnostics/v1/domains.
    /// </summary>
    internal class GetDomainsResponse200 : ApiResponseObject
    {
        public List<Domain> Domains { get; set; }
    }
}
