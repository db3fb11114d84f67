/*
 * Wraps the version-2 document-management REST endpoints. It lists documents, domains, document
 * states and property templates, reads service info, creates document records and uploads document
 * files. A single basic-auth RestSharp client is built in the constructor and shared by every
 * method. Each method follows the same steps: build a RestRequest for a fixed path, log it with
 * its full URI, execute it through the injected helper and log the response. It then passes the
 * response to the inherited HandleResponse, together with a callback that deserializes the JSON
 * body with Newtonsoft.Json into the matching response model and stores it in ResponseForStatus.
 */
using Evdanor.Logging.Models.Enums;
using Newtonsoft.Json;
using RestSharp;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;
using Document = Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.DocumentV200;

namespace Evdanor.Datev.DesktopAPIs.ApiRequests;

/// <summary>
/// The Settings property required by IDocumentManagementV200 is not declared here, so it has to
/// come from ApiRequestBase.
/// </summary>
internal class DocumentManagementV200 : ApiRequestBase, IDocumentManagementV200
{
    private const string GET_DOCUMENTS_ENDPOINT = "/datev/api/dms/v2/documents";
    /// <summary>
    /// The doubled braces in this interpolated constant produce a literal {FILTER} placeholder,
    /// which GetDocuments replaces with the caller's filter text.
    /// </summary>
    private const string GET_DOCUMENTS_WITH_FILTER_ENDPOINT = $"{GET_DOCUMENTS_ENDPOINT}?filter={{FILTER}}";
    /// <summary>
    /// Same path as the document listing; only the HTTP method distinguishes creating a document
    /// from listing them.
    /// </summary>
    public const string POST_DOCUMENTS_ENDPOINT = "/datev/api/dms/v2/documents";
    public const string POST_DOCUMENT_FILES_ENDPOINT = "/datev/api/dms/v2/document-files";
    public const string GET_DOMAINS_ENDPOINT = "/datev/api/dms/v2/domains";
    public const string GET_DOCUMENT_STATES_ENDPOINT = "/datev/api/dms/v2/documentstates";
    private const string GET_INFO_ENDPOINT = "/datev/api/dms/v2/info";
    public const string GET_PROPERTY_TEMPLATES_ENDPOINT = "/datev/api/dms/v2/property-templates";

    /// <summary>
    /// Assigned once by Init during construction and reused by every request in this class, both to
    /// execute calls and to build the URI that gets logged.
    /// </summary>
    private IRestClient _client;

    public DocumentManagementV200(ILogger logger, IRestSharpHelper restSharpHelper) : base(logger, restSharpHelper)
    {
        Init();
    }
    
    private void Init()
    {
        // The base URL and basic-auth credentials come from inherited properties and are read at
        // the moment the object is constructed.
        _client = _restSharpHelper.CreateRestClientWithBasicAuth(DatevApiBaseUrl, HttpAuthUsername, HttpAuthPassword);
    }

    /// <summary>
    /// This API Request can be used to request a list of available Documents.
    /// </summary>
    /// <returns>RestResponse with HttpStatusCode 200: Ok (json array of DocumentV200)</returns>
    public async Task<IDatevApiResponse> GetDocuments(string filter = "")
    {
        _log.Verbose($"{nameof(GetDocuments)}( filter: '{filter}' )");

        string endpoint;
        // A null filter and an empty filter both select the plain path, so the default argument
        // asks for all documents.
        if (string.IsNullOrEmpty(filter))
        {
            endpoint = GET_DOCUMENTS_ENDPOINT;
        }
        else
        {
            // The filter text is inserted exactly as given. For example, filter "x" yields
            // /datev/api/dms/v2/documents?filter=x.
            endpoint = GET_DOCUMENTS_WITH_FILTER_ENDPOINT.Replace("{FILTER}", filter);
        }
        var request = new RestRequest(endpoint, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        // BuildUri combines the client's base URL with the resource, so the log shows the full
        // address before the request is sent.
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        // The lambda receives the response content and a ref to the response object being built,
        // so it can assign ResponseForStatus in place.
        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // A JSON array body becomes a List of DocumentV200, which this file refers to through
            // the Document alias.
            var result = JsonConvert.DeserializeObject<List<Document>>(response.Content);
            apiResponse.ResponseForStatus = new GetDocumentsResponse200V200
            {
                Documents = result
            };
        });
    }


    /// <summary>
    /// This API Request can be used to post a new document.
    /// </summary>
    /// <param name="documentCreate">An instance of the DocumentCreateV200 class</param>
    /// <returns>RestResponse with HttpStatusCode 201: Created (DocumentV200)</returns>
    public async Task<IDatevApiResponse> PostDocuments(DocumentCreateV200 documentCreate)
    {
        _log.Verbose($"{nameof(PostDocuments)}( DocumentPOST: '{documentCreate}' )");

        var request = new RestRequest(POST_DOCUMENTS_ENDPOINT, Method.Post);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        // The whole DocumentCreateV200 is serialized with Newtonsoft's default settings and sent
        // unchanged as the request body.
        var body = JsonConvert.SerializeObject(documentCreate);
        // With ParameterType.RequestBody, RestSharp treats the first argument as the body's
        // content type, not as a parameter name.
        request.AddParameter("application/json;charset=utf-8", body, ParameterType.RequestBody);
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // Creation returns one document object rather than an array, so it is deserialized as
            // a single Document.
            var result = JsonConvert.DeserializeObject<Document>(response.Content);
            apiResponse.ResponseForStatus = new PostDocumentsCreateResponse200
            {
                Document = result
            };
        });
    }


    /// <summary>
    /// This API Request can be used to upload a document file.
    /// </summary>
    /// <param name="file">File to upload</param>
    /// <returns>RestResponse with HttpStatusCode 201: Created (DocumentFile)</returns>
    public async Task<IDatevApiResponse> PostDocumentFiles(string file)
    {
        _log.Verbose($"{nameof(PostDocumentFiles)}( file: '{file}' )");

        var request = new RestRequest(POST_DOCUMENT_FILES_ENDPOINT, Method.Post);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/octet-stream");        // PDF: application/pdf, TIF: image/tiff, JPEG: image/jpeg
        string contentType;
        // The part's MIME type is chosen from the exact, case-sensitive ending of the path.
        // "scan.pdf" gives application/pdf, while "scan.PDF", "scan.tiff" or "scan.jpeg" reach the
        // NotSupportedException before any request is sent.
        if (file.EndsWith(".pdf"))
            contentType = "application/pdf";
        else if (file.EndsWith(".tif"))
            contentType = "image/tiff";
        else if (file.EndsWith(".jpg"))
            contentType = "image/jpeg";
        else
            throw new System.NotSupportedException("Extension not supported or unknown");
        // The file at the given path is attached under the form field name "document", which turns
        // the request into a multipart upload.
        request.AddFile("document", file, contentType);
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // The upload answers with a description of the stored file, which is wrapped in
            // PostDocumentFilesResponse200.
            var result = JsonConvert.DeserializeObject<DocumentFile>(response.Content);
            apiResponse.ResponseForStatus = new PostDocumentFilesResponse200
            {
                DocumentFile = result
            };
        });
    }

    /// <summary>
    /// This API Request can be used to request a list of available Domains.
    /// </summary>
    /// <returns>RestResponse with HttpStatusCode 200: Ok (json array of DomainV200)</returns>
    public async Task<IDatevApiResponse> GetDomains()
    {
        _log.Verbose($"{nameof(GetDomains)}()");

        var request = new RestRequest(GET_DOMAINS_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // Each element of the JSON array becomes one DomainV200 in the list.
            var result = JsonConvert.DeserializeObject<List<DomainV200>>(response.Content);
            apiResponse.ResponseForStatus = new GetDomainsResponse200V200
            {
                Domains = result
            };
        });
    }

    /// <summary>
    /// This API Request can be used to request a list of available States.
    /// </summary>
    /// <returns>RestResponse with HttpStatusCode 200: Ok (json array of State)</returns>
    public async Task<IDatevApiResponse> GetDocumentStates()
    {
        _log.Verbose($"{nameof(GetDocumentStates)}()");

        var request = new RestRequest(GET_DOCUMENT_STATES_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // The states array is read as a List of State and wrapped in the version-2 states
            // response.
            var result = JsonConvert.DeserializeObject<List<State>>(response.Content);
            apiResponse.ResponseForStatus = new GetDocumentStatesResponse200V200
            {
                States = result
            };
        });
    }

    /// <summary>
    /// This API Request can be used to request the DMS Information.
    /// </summary>
    /// <returns>RestResponse with HttpStatusCode 200: Ok (InfoV200)</returns>
    public async Task<IDatevApiResponse> GetInfo()
    {
        _log.Verbose($"{nameof(GetInfo)}()");

        var request = new RestRequest(GET_INFO_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // The info endpoint returns a single object, so no list is involved.
            var result = JsonConvert.DeserializeObject<InfoV200>(response.Content);
            apiResponse.ResponseForStatus = new GetInfoResponse200V200
            {
                Info = result
            };
        });
    }

    /// <summary>
    /// This API Request can be used to request a list of available PropertyTemplates.
    /// </summary>
    /// <returns>RestResponse with HttpStatusCode 200: Ok (json array of PropertyTemplate)</returns>
    public async Task<IDatevApiResponse> GetPropertyTemplates()
    {
        _log.Verbose($"{nameof(GetPropertyTemplates)}()");

        var request = new RestRequest(GET_PROPERTY_TEMPLATES_ENDPOINT, Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Content-Type", "application/json;charset=utf-8");
        _apiRequestsHelper.LogRequest(request, _client.BuildUri(request).ToString());

        var response = await _restSharpHelper.ExecuteAsync(_client, request);
        _apiRequestsHelper.LogResponse(response);

        return HandleResponse(response, (string content, ref IDatevApiResponse apiResponse) =>
        {
            // The templates array is read as a List of PropertyTemplate; this type is wrapped in
            // GetPropertyTemplatesResponse200.
            var result = JsonConvert.DeserializeObject<List<PropertyTemplate>>(response.Content);
            apiResponse.ResponseForStatus = new GetPropertyTemplatesResponse200
            {
                PropertyTemplates = result
            };
        });
    }

}
