#pragma warning disable CS8618, CS9113, CS0618
using RestSharp;

using Evdanor.Datev.OnlineAPIs.Models.MyTax;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    /// <summary>
    /// Document service for MyTax with metadata-driven uploads.
    /// </summary>
    internal interface IMyTaxDocuments
    {
        /// <summary>
        /// Gets a list of all available clients
        /// </summary>
        Task<IDatevApiResponse> GetClientsAsync(string accessToken);

        /// <summary>
        /// Gets detailed information about the collection item
        /// </summary>
        Task<IDatevApiResponse> GetClientAsync(string accessToken, string clientId);

        /// <summary>
        /// Gets categories and relevant tax period of a client a specific year
        /// </summary>
        Task<IDatevApiResponse> GetClientCategoriesAsync(string accessToken, string clientId, int year);

        /// <summary>
        /// Stores a new document (metadata and the content itself)
        /// </summary>
        /// <param name="file">The content to upload</param>
        Task<IDatevApiResponse> PostDocumentsAsync(string accessToken, string clientId, IApiMetaData metaData, string file);
        
        /// <summary>
        /// The ids passed in select which documents are queried for incomplete status.
        /// </summary>
        Task<IDatevApiResponse> PostDocumentsQueryIncomplete(string accessToken, string clientId, ApiDocumentIds documentIds);
    }
}
