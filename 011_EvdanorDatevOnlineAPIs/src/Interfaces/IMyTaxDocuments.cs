/*
 * Declares My Tax operations for clients, documents, tax years and folders. Each takes an access
 * token and returns the internal IDatevApiResponse.
 */
using Evdanor.Datev.OnlineAPIs.Models.MyTax;

namespace Evdanor.Datev.OnlineAPIs.Interfaces
{
    internal interface IMyTaxDocuments
    {
        Task<Internal.IDatevApiResponse> GetClientsAsync(string accessToken);

        Task<Internal.IDatevApiResponse> GetClientAsync(string accessToken, string clientId);

        /// <summary>
        /// Unlike the internal IMyTaxDocuments, this upload also takes a folderId.
        /// </summary>
        Task<Internal.IDatevApiResponse> PostDocumentsAsync(string accessToken, string clientId, Public.IApiMetaData metaData, string file, string folderId);

        Task<Internal.IDatevApiResponse> PostCreateNewYearAsync(string accessToken, string clientId, ApiNewYear documentIds);

        /// <summary>
        /// Takes an ApiNewYear argument, the same type PostCreateNewYearAsync uses.
        /// </summary>
        Task<Internal.IDatevApiResponse> GetClientYearsAsync(string accessToken, string clientId, ApiNewYear documentIds);

        Task<Internal.IDatevApiResponse> GetFoldersByYearAsync(string accessToken, string clientId, int year);
    }
}
