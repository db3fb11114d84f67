/*
 * Declares the personnel-document operations implemented by PersonnelV100.
 */
using Evdanor.Helper.Interfaces;



namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IPersonnel
    {
        Task<IApiResponse> GetClientAsync(string accessToken);

        Task<IApiResponse> GetHealthAsync(string accessToken);

        /// <summary>
        /// Named arguments must use these interface parameter names when the call goes through
        /// IPersonnel.
        /// </summary>
        Task<IApiResponse> PostDocumentWithGuidAsync(string accessToken, string clientGUID, string file);

        Task<IApiResponse> PostDocumentWithClientIdAsync(string accessToken, string number, string file);

    }
}
