using Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients;
using Evdanor.Helper.Models;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    /// <summary>
    /// Client lookups for the accounting service, returning the internal response shape.
    /// </summary>
    internal interface IAccountingClients
    {
        /// <summary>
        /// returns list of clients with short infos
        /// </summary>
        Task<IDatevApiResponse> GetClientsAsync(string accessToken, string? filter = null, int? top = null, int? skip = null);

        /// <summary>
        /// returns one client by clientId with more informations as right of user
        /// </summary>
        Task<IDatevApiResponse> GetClientAsync(string accessToken, string clientId);
    }
}
