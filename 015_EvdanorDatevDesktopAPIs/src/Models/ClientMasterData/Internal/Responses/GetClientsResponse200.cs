/*
 * Wraps the deserialized client list as an ApiResponseObject so a response handler can hand it on.
 */
using Evdanor.Helper.Models;

namespace Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal.Responses
{
    /// <summary>
    /// 200 answer of GET /datev/api/master-data/v1/clients.
    /// </summary>
    internal class GetClientsResponse200 : ApiResponseObject
    {
        public List<ModelClient> Clients { get; set; }
    }
}
