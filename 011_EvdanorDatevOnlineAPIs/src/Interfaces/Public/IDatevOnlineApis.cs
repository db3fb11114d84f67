#pragma warning disable CS8618
using System.Collections.Generic;
using System.Threading;

using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Models.Datev;
using Evdanor.Models.Models;
using Evdanor.Datev.OnlineAPIs.Models.Public.Uo;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Enums.Api;
using Evdanor.Models.Models.Progress;

namespace Evdanor.Datev.OnlineAPIs.Interfaces.Public
{
    /// <summary>
    /// Datev API Endpoints
    /// </summary>
    public interface IDatevOnlineApis
    {
        /// <summary>
        /// The CancellationToken to stop/pause the all calls
        /// </summary>
        CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// Automatically detects the correct endpoint if set to 'Prod' (Production)
        /// </summary>
        DatevEndPointMode DatevEndPointMode { get; set; }

        /// <summary>
        /// Returns a list of clients
        /// </summary>
        Task<List<DatevUoClient>> GetClientsAsync(string accessToken);

        /// <summary>
        /// Reduces the list of clients to that, including the corresponding services
        /// (Accounting Documents (Unternehmen online), My Tax (Meine Steuern), My Tax Income Tax (MyTax Anlage-N) or Personnel (Personalakte))
        /// </summary>
        Task<List<DatevUoClient>> GetClientsWithServicesAsync(string accessToken);

        /// <summary>
        /// Returns a list of all document types
        /// </summary>
        /// <param name="clientId">binding</param>
        /// <param name="progress">for progress report (optional)</param>
        Task<List<DatevUoDocumentType>> GetDocumentTypesAsync(string accessToken, string clientId, IProgress<ProgressModel>? progress = null);



        /// <summary>
        /// Uploads a single file to Unternehmen online with the given metadata.
        /// </summary>
        Task<IDatevApiResponse> PostDatevUoDocumentAsync(string accessToken, string clientId, string file, DocumentMetaData documentMetaData);
        /// <summary>
        /// Uploads several files as one stapled document.
        /// </summary>
        Task<IDatevApiResponse> PostDatevUoDocumentStapledAsync(string accessToken, string clientId, List<string> files, DocumentMetaData documentMetaData);

        /// <summary>
        /// Returns a list of all clients with all right document clients and all existing folders
        /// 
        /// Datev Endpoint: /accounting/document-management/v2/clients
        /// https://developer.datev.de/de/file-format/details/dms-api/document-management-v2-clients
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        /// <returns>DatevUoStructure</returns>
        Task<DatevUoStructure> GetDatevUoStructureAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Filling the document types of the specified client
        /// </summary>
        /// <param name="clientId">binding</param>
        /// <param name="datevUoStructure">structure to modify</param>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        Task PopulateDocumentTypesAsync(DatevUoStructure datevUoStructure, string clientId, DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Returns a list of all clients with all right document clients and all existing folders
        /// 
        /// Datev Endpoints: /accounting/document-management/v2/clients
        /// 
        /// Attention: Folders are not included with this method! Use GetDatevUoStructureAsync instead.
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        /// <returns>DatevUoStructure</returns>
        Task<DatevUoStructure> GetDatevUoClientsAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Returns the entire structure including consultants (clients), clients (mandants) and client years.
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        Task<DatevMyTaxesStructure> GetDatevMeineSteuernStructureAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// years is optional. Null presumably means all years are read.
        /// </summary>
        Task<List<DatevMyTaxesYear>> GetMyTaxYearsAndCategoriesAsync(string accessToken, string clientId, List<int>? years = null, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// progress is optional, so null means nothing is reported.
        /// </summary>
        Task<IDatevApiResponse> PostDatevMyTaxDocumentsAsync(string accessToken, 
            string clientId, 
            string file, 
            Models.Public.MyTax.IDocumentMetadata metaData, 
            IProgress<ProgressModel>? progress = null);
        /// <summary>
        /// The ids are DATEV document ids returned by earlier uploads.
        /// </summary>
        Task<IDatevApiResponse> PostDatevMyTaxQueryIncompleteAsync(string accessToken, 
            string clientId, 
            List<string> datevDocumentIds);

        /// <summary>
        /// Load all clients and their taxable persons that can be named by the ERP as Datev.
        /// 
        /// If you allow accountants to send to consultants (evdanor), 
        /// they can also select an Anlage-N folder! (MyTax Anlage-N [MyTax.Income.Tax])
        /// 
        /// </summary>
        /// <example>ChatGpt: A person who has an anlage-n is also called a taxable person. This person can be submitted by an accountant for Datev MyTax income tax.</example>
        /// <example>ChatGpt: A person who has an "Anlage-N" is also called a "taxable person". This person can be submitted by an accountant for Datev MyTax income tax.</example>
        /// <example>Verbatim Translation: An individual that possesses an "Anlage-N" is also referred to as a "steuerpflichtige Person". This person can be submitted by an accountant for Datev MyTax income tax.</example>
        /// 
        /// <param name="top">Limits the returned records</param>
        /// <param name="skip">Number of requested records</param>
        /// <param name="searchText">Name of the client for pattern matching</param>
        Task<List<Models.MyTaxConnectIncome.Public.DatevMyTaxClient>> MyTaxConnectGetClientsAsync(string accessToken,
            int? top = null,
            int? skip = null,
            string? searchText = null);

        /// <summary>
        /// Retrieves detailed information for the client.
        /// 
        /// For more information see: DatevMyTaxClient
        /// </summary>
        /// <param name="clientId">binding</param>
        Task<Models.MyTaxConnectIncome.Public.DatevMyTaxClient> MyTaxConnectGetClientAsync(string accessToken,
            string clientId);

        /// <summary>
        /// Takes a token factory, not a token, so a token can be fetched per call.
        /// </summary>
        Task<IApiResponse> MyTaxPostDocumentsAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, 
            string clientId,
            string file,
            int year,
            string folderId,
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Only if client is toggled for income tax MyTax.
        /// 
        /// Possible conflict if a tax return is to be uploaded that already exists
        /// </summary>
        /// <example>
        /// Checking the boxes is only relevant if the client has been toggled to receive income tax documents. If documents are already available, 
        /// it must be ensured that no tax returns are uploaded that already exist 
        /// (latest file is stored again as a duplicate; the only requirement for this conflict is the year.) 
        /// If a case arises in which an update is desired, the system must ensure that this case is queried before uploading. The developer portal describes this as follows:
        /// 
        /// In the case of tax forms, if a "2021_E1 - Anlage-N" folder already exists and a document that potentially has "document_category or {_2021_E1 - Anlage-N}" in its metadata is stored, 
        /// the response will always be "ERROR 400 - A file can not be uploaded, because there already is a file in the Category "2021_E1 - Anlage-N"".
        /// </example>
        Task<bool> PostDatevMyTaxesYearAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, string clientId, 
            string year, 
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// For the specified client, creates all the year’s folders that aren’t present
        //  If all folders exist, no action is taken
        //  the response just displays all existing folders
        /// </summary>
        Task<Models.MyTaxConnectIncome.Internal.ApiMyTaxClientTaxYearFolder> GetDatevMyTaxesYearFoldersAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, string clientId,
            int year,
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Get tax periods for the specific client id
        ///
        /// e.g.,
        /// 
        /// For each client-id, the list of tax periods that have a tax-category folder for 
        /// a specific period, e.g. 2023, is returned - the list also returns tax-categories
        /// for 2023, 2022, 2021, 2020 and 2019
        /// 
        /// In some cases, certain folders within a tax period will not be accessible
        /// (e.g. the current, ongoing year will not be available for preliminary tax
        /// returns)
        /// </summary>
        Task<Models.MyTaxConnectIncome.Internal.ApiMyTaxesYears> GetDatevMyTaxesYearAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, string clientId, 
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// clientNumber is a client number and maps to the personnel "/upload" route.
        /// </summary>
        Task<IApiResponse> PostDatevPersonnelDocumentByClientIdAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, 
            string clientNumber,
            string file, 
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// The GUID variant. It shares the upload limits: 20 MB and the fixed file-type list.
        /// </summary>
        Task<IApiResponse> PostDatevPersonnelDocumentByGuidAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, 
            string clientGuid,
            string file, 
            IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Returns the actual health of Datev API for the import of the personnel file
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        Task<Models.Personnel.ApiPersonnelHealth> GetDatevPersonnelHealthAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);

        /// <summary>
        /// Request specific client information from an API.
        /// 
        /// This corresponds to the level folder in the outgoing invoices
        /// or incoming invoices, the personnel dossier and the business trip dossier. 
        /// 
        /// If documents are to be uploaded to one client, the meta information of the client is necessary.
        /// The Datev API returns more detailed information here.
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        Task<Models.Personnel.ApiPersonnelClients> GetDatevPersonnelClientsAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);


        /// <summary>
        /// Returns details about the authenticated user!
        /// </summary>
        /// <param name="accessToken">Access Token</param>
        /// <param name="userInfoEndpoint">UserInfoEndpoint for production or test id</param>
        /// <returns>DatevUserInfo</returns>
        Task<DatevUserInfo> GetUserInfoAsync(string accessToken, string userInfoEndpoint);

        /// <summary>
        /// POST variant of GetUserInfoAsync.
        /// </summary>
        Task<DatevUserInfo> PostUserInfoAsync(string accessToken, string userInfoEndpoint);




        /// <summary>
        /// Returns a list of clients with all important information about the client.
        /// </summary>
        /// <param name="getAccessTokenAsync">Access Token</param>
        /// <param name="progress">for progress report (optional)</param>
        Task<List<Models.Public.MasterDataMasterClients.MasterDataClient>> GetMasterClientsAsync(DatevOnlineApis.GetAccessTokenAsync getAccessTokenAsync, IProgress<ProgressModel>? progress = null);
    }
}
