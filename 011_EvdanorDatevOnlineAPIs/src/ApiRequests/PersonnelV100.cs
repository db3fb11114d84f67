/*
 * Talks to the DATEV HR documents API on the "hr-documents" subdomain, version "/v1". It can list
 * clients, query service health and upload one document per call. The constructor builds a single
 * REST client for that base URL, and every method sends through it. Each call builds a request
 * with the app's client id and the access token, logs the request with its resolved URI, sends it,
 * logs the response and passes it to HandleResponse. On success, the two GET methods parse the
 * JSON body into typed results. Both upload methods fill the client identifier into a route
 * template and hand off to PostDocumentAsync, which checks the file before attaching it as
 * multipart form data.
 */
#pragma warning disable CS8618, CS9107

using RestSharp;
using Evdanor.Helper.Interfaces;
using Evdanor.Models.Enums.Api;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Datev;
using Newtonsoft.Json;
using Evdanor.Datev.OnlineAPIs.ApiRequests;
using System.Collections.Generic;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Models.Interfaces.Wrapper;
using Evdanor.Helper.Wrapper;
using Evdanor.Datev.OnlineAPIs.Models.Personnel;
using Evdanor.Datev.OnlineAPIs.Models.Enums;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;

namespace Evdanor.Datev.OnlineAPIs.ApiRequests
{
    internal class PersonnelV100 : ApiRequestBase, IPersonnel
    {
        #region Constants

        /// <summary>
        /// Init passes the subdomain and the version to GetBaseUrl, so all four routes below are
        /// relative to that base.
        /// </summary>
        private const string DATEV_API_SUBDOMAIN = "hr-documents";
        private const string DATEV_API_VERSION = "/v1";

        private const string GET_HEALTH_ENDPOINT = "/actuator/health";
        private const string GET_CLIENT_ENDPOINT = "/clients";

        /// <summary>
        /// Route templates; each upload method replaces CLIENT_ID_REPLACEMENT with the caller's
        /// identifier before sending.
        /// </summary>
        private const string POST_DOCUMENT_GUID = "/clients/{CLIENT-ID}/documents";
        private const string POST_DOCUMENT_NUMBER = "/clients/{CLIENT-ID}/documents/upload";

        /// <summary>
        /// Sent as the "Client-Application" form field on every upload.
        /// </summary>
        private const string CLIENT_APPLICATION = "evdanor.Kanzlei";

        #endregion

        #region Fields

        /// <summary>
        /// Used only in Init, to resolve the base URL.
        /// </summary>
        private readonly IApiRequestBase _apiRequestBase;
        private readonly IFileWrapper _fileWrapper;
        private readonly IFileInfoWrapper _fileInfoWrapper;
        /// <summary>
        /// Not readonly because Init assigns it rather than the constructor body; every request in
        /// this class is executed through it.
        /// </summary>
        private IRestClient _client;

        #endregion

        #region Constructor

        public PersonnelV100(ILogger logger, IRestSharpHelper restSharpHelper, IApiRequestBase apiRequestBase,
            IDatevApiAppCredentials datevApiAppCredentials, DatevEndPointMode datevEndPointMode)
            : base(logger, restSharpHelper, datevApiAppCredentials, datevEndPointMode)
        {
            // Init reads this field, so a null here stops construction before any client is built.
            this._apiRequestBase = apiRequestBase ?? throw new Exception("IApiRequestBase not initialized!");
            _fileWrapper = new FileWrapper();
            _fileInfoWrapper = new FileInfoWrapper();

            // Must run after _apiRequestBase is assigned, because Init depends on it.
            Init();
        }

        private void Init()
        {
            _client = _restSharpHelper.CreateRestClient(_apiRequestBase.GetBaseUrl(DATEV_API_SUBDOMAIN, DATEV_API_VERSION));
        }

        #endregion

        #region Public methods

        public async Task<IApiResponse> GetClientAsync(string accessToken)
        {
            _log.Info("GetClientAsync()");

            const string url = GET_CLIENT_ENDPOINT;

            var request = _restSharpHelper.CreateDatevRestRequest(url, RestSharp.Method.Get, DatevApiClientId, accessToken);
            // Asks for a JSON response, which the success branch below deserializes.
            request.AddHeader("accept", "application/json");

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            // The body is parsed only when HandleResponse marks the call successful; otherwise the
            // caller gets the unparsed response as HandleResponse built it.
            var apiResponse = HandleResponse(response);

            if (apiResponse.IsSuccessful)
            {
                var apiPersonnelClients = JsonConvert.DeserializeObject<ApiPersonnelClients>(response.Content!);
                // Only the Clients list of the parsed wrapper is exposed to the caller.
                apiResponse.ResponseForStatus = new PersonnelGetClientResponse { PersonnelClients = apiPersonnelClients!.Clients };
            }

            return apiResponse;
        }

        public async Task<IApiResponse> GetHealthAsync(string accessToken)
        {
            _log.Info("GetHealthAsync()");

            const string url = GET_HEALTH_ENDPOINT;

            var request = _restSharpHelper.CreateDatevRestRequest(url, RestSharp.Method.Get, DatevApiClientId, accessToken);
            request.AddHeader("accept", "application/json");

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);

            var apiResponse = HandleResponse(response);

            if (apiResponse.IsSuccessful)
            {
                var apiPersonnelHealth = JsonConvert.DeserializeObject<ApiPersonnelHealth>(response.Content!);
                // Unlike GetClientAsync, the whole parsed health object is returned.
                apiResponse.ResponseForStatus = new PersonnelGetHealthResponse { PersonnelHealth = apiPersonnelHealth! };
            }

            return apiResponse;
        }

        public async Task<IApiResponse> PostDocumentWithGuidAsync(string accessToken, string clientGuid, string file)
        {
            _log.Info($"PostDocumentGUIDAsync( clientGUID: '{clientGuid}' file: '{file}' )");

            //https://developer.datev.de/de/file-format/details/hr-dokumente-schnittstelle/dokument-nach-mandantenguid-hochladen
            string url = POST_DOCUMENT_GUID.Replace(CLIENT_ID_REPLACEMENT, clientGuid);

            // clientGuid is passed on only for the log line in PostDocumentAsync; the URL already
            // contains it.
            return await PostDocumentAsync(url, accessToken, clientGuid, file);
        }

        public async Task<IApiResponse> PostDocumentWithClientIdAsync(string accessToken, string clientId, string file)
        {
            _log.Info($"PostDocumentWithClientIdAsync(  number: '{clientId}' file: '{file}' )");

            //https://developer.datev.de/de/file-format/details/hr-dokumente-schnittstelle/dokument-nach-mandantennummer-hochladen
            string url = POST_DOCUMENT_NUMBER.Replace(CLIENT_ID_REPLACEMENT, clientId);
            // Same hand-off as the GUID variant, but on the ".../documents/upload" route, which
            // addresses the client by number.
            return await PostDocumentAsync(url, accessToken, clientId, file);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Validation runs in this order: existence, then size, then extension. Any failed check
        /// throws before the request is sent. The clientId parameter is used only for logging.
        /// </summary>
        private async Task<IApiResponse> PostDocumentAsync(string url, string accessToken, string clientId, string file)
        {
            _log.Info($"PostDocumentAsync( client: '{clientId}' file: '{file}' )");

            //https://developer.datev.de/de/file-format/details/hr-dokumente-schnittstelle/dokument-nach-mandantenguid-hochladen

            var request = _restSharpHelper.CreateDatevRestRequest(url, RestSharp.Method.Post, DatevApiClientId, accessToken);
            // Paired with AlwaysMultipartFormData below, so the body goes out as multipart even
            // though it carries one form field and one file.
            request.AddHeader("Content-Type", "multipart/form-data");

            // Checked before the FileInfo length lookup, so a missing path gives a
            // FileNotFoundException naming the file.
            if (!_fileWrapper.Exists(file))
            {
                throw new FileNotFoundException("file to upload not found: " + file);
            }

            var fileLength = _fileInfoWrapper.Construct(file).Length;

            // 20971520 is 20 × 1024 × 1024 bytes. A file of exactly 20971520 bytes passes, and one
            // of 20971521 bytes throws.
            if (fileLength > 20971520)
                throw new Exception($"maximum file size (20 MB) exceeded - bytes: {fileLength}");

            // https://developer.datev.de/de/file-format/details/hr-dokumente-schnittstelle/dokument-nach-mandantenguid-hochladen

            var fileTypes = new List<PostDocumentFileType>()
            {
                new PostDocumentFileType(PostDocumentFileTypeName.Pdf,
                    ".pdf",
                    "application/pdf"
                )
            };
            // Tif and Jpg each accept two spellings of the extension, while the other types accept
            // one.
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Tif,
                new List<string> { ".tif", ".tiff" },
                "image/tiff"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Jpg,
                new List<string> { ".jpg", ".jpeg" },
                "image/jpeg"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Png,
                ".png",
                "image/png"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Txt,
                ".txt",
                "text/plain"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Csv,
                ".csv",
                "text/csv"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Docx,
                ".docx",
                "application/vnd.openxmlformats-officedocument.wordprocessingml.document"
            ));
            fileTypes.Add(new PostDocumentFileType(PostDocumentFileTypeName.Xlsx,
                ".xlsx",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
             ));

            // Lower-casing lets "Scan.PDF" match ".pdf". A name with no extension matches no entry
            // and reaches the throw below.
            var extension = Path.GetExtension(file).ToLower();
            // The first entry whose extension list contains the value wins. No extension appears
            // twice, so the order does not change the result.
            var fileType = fileTypes.FirstOrDefault(e => e.Extensions.Contains(extension));
            if (fileType == null)
            {
                throw new Exception("file type for upload not found");
            }

            // The MIME type sent with the file comes from the table, not from the file's content.
            var contentType = fileType.MimeType;

            request.AlwaysMultipartFormData = true;
            request.AddParameter("Client-Application", CLIENT_APPLICATION);

            // The whole file is read into memory, up to the 20 MB limit checked above.
            var bytes = File.ReadAllBytes(file);
            var filename = Path.GetFileName(file);
            // The form field is named "file", and only the file name, without its directory, is
            // sent.
            request.AddFile("file", bytes, filename, contentType: contentType);

            _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

            var response = await _client.ExecuteAsync(request);

            _apiRequestsHelper.LogResponse(response);
            // Uploads return the handled response without a parsed body.
            return HandleResponse(response);
        }
        #endregion
    }
}
