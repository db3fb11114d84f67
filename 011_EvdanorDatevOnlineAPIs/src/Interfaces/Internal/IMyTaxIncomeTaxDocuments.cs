using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using Evdanor.Datev.OnlineAPIs.Models.Public.Response;
using Evdanor.Helper.Interfaces;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    /// <summary>
    /// MyTax income tax service. Sync and async variants exist for some calls.
    /// </summary>
    internal interface IMyTaxIncomeTaxDocuments
    {
        /// <summary>
        /// Gets a list of all available clients
        /// 
        /// Records are sorted alphabetically by matchcode; direct call without parameters returns all data
        /// If you apply the parameters, the filters are additive
        /// </summary>
        /// <param name="top">Limits the returned records (optional)</param>
        /// <param name="skip">Number of requested records (optional)</param>
        /// <param name="searchText">Name of the client for pattern matching </param>
        /// <param name="hideInactiveOmdClients">Do not return inactive clients (optional)</param>
        Task<IApiResponse> GetClientsAsync(string accessToken, int? top = null, 
            int? skip = null, string? searchText = null, bool? hideInactiveOmdClients = null);

        /// <summary>
        /// Retrieves the id for the specific client
        /// </summary>
        Task<IApiResponse> GetClientAsync(string accessToken, string clientId);

        /// <summary>
        /// Gets all available tax periods
        /// </summary>
        IApiResponse GetClientTaxYears(string accessToken, string clientId);
        /// <summary>
        /// Async twin of GetClientTaxYears, with the same arguments and result.
        /// </summary>
        Task<IApiResponse> GetClientTaxYearsAsync(string accessToken, string clientId);

        /// <summary>
        /// Creates a Taxperiod folder for a particular client ID for a given year
        /// </summary>
        Task<IApiResponse> PostClientTaxYearAsync(string accessToken, string clientId, string taxYear);

        /// <summary>
        /// Gets all available folders
        /// </summary>
        IApiResponse GetClientTaxYearFolders(string accessToken, string clientId, string taxYear);
        /// <summary>
        /// Async twin of GetClientTaxYearFolders.
        /// </summary>
        Task<IApiResponse> GetClientTaxYearFoldersAsync(string accessToken, string clientId, string taxYear);

        /// <summary>
        /// Stores a new document (metadata and the content itself)
        /// </summary>
        Task<IApiResponse> PostDocument(string accessToken, string clientId, string taxYear, string folderId, string? file);
    }
}
