/*
 * Declares a single query for master clients.
 */
using Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Models;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IMasterDataMasterClientsV300
    {
        /// <summary>
        /// Get list of all MasterClients
        /// </summary>
        Task<IApiResponse> GetMasterClientsAsync(string accessToken,
            int? businessPartnerId = null,
            int? dataEnvironmentNumber = null, string expand = "false", string? searchTerm = null,
            string? status = null, int? skip = null, int? top = null, string? orderBy = null);
    }
}
