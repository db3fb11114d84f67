/*
 * Declares the accounting documents operations: listing clients and their document types, and
 * uploading single or stapled files.
 */
#pragma warning disable CS8618, CS9113, CS0618
using System.Collections.Generic;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Internal
{
    internal interface IAccountingDocuments
    {
        /// <summary>
        /// Gets a list of all available clients
        /// </summary>
        Task<IDatevApiResponse> GetClientsAsync(string accessToken);

        /// <summary>
        /// Gets categories of a client
        /// </summary>
        Task<IDatevApiResponse> GetClientDocumentTypesAsync(string accessToken, string clientId);

        /// <summary>
        /// metaData is nullable, so an upload can be made without document metadata.
        /// </summary>
        Task<IDatevApiResponse> PostClientDocumentsAsync(string accessToken, string clientId, string file,
            DatevApiDocumentMetaData? metaData);
        /// <summary>
        /// Replaces the document identified by documentId with the given file.
        /// </summary>
        Task<IDatevApiResponse> PutClientDocumentsAsync(string accessToken, string clientId, string documentId, string file, DatevApiDocumentMetaData? metaData);
        /// <summary>
        /// Takes a list of files, which are sent together as one stapled upload.
        /// </summary>
        Task<IDatevApiResponse> PutClientDocumentsStapledAsync(string accessToken, string clientId, List<string> files, DatevApiDocumentMetaData? metaData);
    }

    
}
