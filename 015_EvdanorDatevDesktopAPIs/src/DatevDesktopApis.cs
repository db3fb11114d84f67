/*
 * Wraps five remote API clients behind one object: client master data, diagnostics, document
 * management in versions 1.2.0 and 2.0.0, and SCIM identity management. All of them share a single
 * IRestSharpHelper, and their internal response models are mapped here to public models. Callers
 * set WebProxy, Timeout and CancellationToken first, then assign Settings, which rebuilds the
 * helper and every client; only after that do the API methods reach a live client. Each public
 * method logs failures and keeps them in LastError or LastException, returning an empty or default
 * result, and GetErrorMessage reads and clears those stored errors one at a time.
 */
using System.Net;
using System.Text;
using Evdanor.Datev.DesktopAPIs.ApiRequests;
using Evdanor.Datev.DesktopAPIs.Components;
using Evdanor.Datev.DesktopAPIs.Interfaces;
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.Diag.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200;
using Evdanor.Datev.DesktopAPIs.Models.SCIM.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.SCIM.Public;
using Evdanor.Datev.DesktopAPIs.Test;
using Evdanor.Helper.Converters;
using Evdanor.Helper.Helpers;
using Evdanor.Helper.Interfaces;
using Evdanor.Helper.Wrapper;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Datev.DatevDms;
using Evdanor.Models.Interfaces.Wrapper;
using V120 = Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120;
using V200 = Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200;

namespace Evdanor.Datev.DesktopAPIs;
using Internal = Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;

/// <summary>
/// An instance holds mutable state: the helper, the five clients and the last error. Every API
/// method writes that state, so the error read after a call reflects whichever call failed most
/// recently, not necessarily the one just made.
/// </summary>
public class DatevDesktopApis : IDatevDesktopApis
{
    /// <summary>
    /// The only dependency fixed for the object's lifetime. Every constructor throws when it is
    /// null, and every default helper and client created later receives this same logger.
    /// </summary>
    private readonly ILogger _log;
    /// <summary>
    /// Replaced by InitRestSharpHelper each time Settings is assigned, so a helper passed to a
    /// constructor is in use only until the first Settings assignment.
    /// </summary>
    private IRestSharpHelper _restSharpHelper;
    /// <summary>
    /// Created with a default implementation in InitDependencies when no constructor supplied one;
    /// the v1.2.0 upload path uses it to turn the file's bytes into the encoded payload.
    /// </summary>
    private IBase64Helper _base64Helper;
    /// <summary>
    /// Its Exists check runs before any request in both upload methods.
    /// </summary>
    private IFileWrapper _fileWrapper;
    /// <summary>
    /// Used as a factory: Construct(file) yields a wrapper for one path, whose CreationTime and
    /// LastWriteTime go into the upload models.
    /// </summary>
    private IFileInfoWrapper _fileInfoWrapper;
    /// <summary>
    /// The five client fields stay null until InitApis runs. No constructor reaches InitApis,
    /// because Settings is still unset during construction, so Settings must be assigned before any
    /// API method is called; otherwise the call fails inside its try block and the exception lands
    /// in LastException.
    /// </summary>
    private IClientMasterData _clientMasterData;
    private IDiagnosticsAndFunctionalTests _diagnosticsAndFunctionalTestsApi;
    private IDocumentManagement _documentManagementApiV120;
    private IDocumentManagementV200 _documentManagementApiV200;
    private IIdentityAndAccessManagement _identityAndAccessManagement;

    /// <summary>
    /// Read only when a RestSharpHelper is built. A new value therefore takes effect at the next
    /// Settings assignment, not on the helper already in use.
    /// </summary>
    public WebProxy WebProxy { get; set; }
    /// <summary>
    /// Same rule as WebProxy: handed to the helper when it is constructed, so set it before
    /// assigning Settings.
    /// </summary>
    public TimeSpan Timeout { get; set; }
    /// <summary>
    /// Copied into the helper when it is built; a token assigned later reaches requests only after
    /// Settings is assigned again.
    /// </summary>
    public CancellationToken CancellationToken { get; set; }

    private Models.DesktopApiSettings _desktopApiSettings;

    /// <summary>
    /// Assigning rebuilds everything in a fixed order. The helper comes first because InitApis
    /// hands the current helper to each new client; UpdateApiSettings comes last because it
    /// dereferences every client field, and on the first assignment those fields would still be
    /// null if the order were swapped.
    /// </summary>
    public Models.DesktopApiSettings Settings
    {
        get => _desktopApiSettings;
        set
        {
            // Stored before InitRestSharpHelper runs, because that method reads
            // Settings.UseResponseSimulator to pick the helper type.
            _desktopApiSettings = value;
            InitRestSharpHelper();
            InitApis();
            UpdateApiSettings();
        }
    }

    /// <summary>
    /// Set by a failing call and left untouched by later successful calls; only GetErrorMessage
    /// clears it, so a stale message can outlive several successful calls.
    /// </summary>
    public string LastError { get; private set; }

    /// <summary>
    /// Same lifetime rule as LastError; holds the exception caught by the outer try of the most
    /// recent method that caught one.
    /// </summary>
    public Exception LastException { get; private set; }

    #region Constructors

    /// <summary>
    /// Minimal form: the helper, the Base64 helper and both file wrappers all come from
    /// InitDependencies.
    /// </summary>
    public DatevDesktopApis(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        Init();
    }
    
    /// <summary>
    /// The injected helper is kept only until Settings is first assigned, at which point
    /// InitRestSharpHelper replaces it.
    /// </summary>
    public DatevDesktopApis(ILogger logger, IRestSharpHelper restSharpHelper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
        Init();
    }
    
    /// <summary>
    /// Fully injected form; InitDependencies then finds nothing null and creates nothing.
    /// </summary>
    public DatevDesktopApis(ILogger logger, IRestSharpHelper restSharpHelper, IBase64Helper base64Helper, IFileWrapper fileWrapper, IFileInfoWrapper fileInfoWrapper)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
        _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
        _base64Helper = base64Helper ?? throw new Exception("IBase64Helper not initialized!");
        _fileWrapper = fileWrapper ?? throw new Exception("IFileWrapper not initialized!");
        _fileInfoWrapper = fileInfoWrapper ?? throw new Exception("IFileInfoWrapper not initialized!");
        Init();
    }
    
    /// <summary>
    /// InitDependencies runs first so that _restSharpHelper exists before its LogRequests flag is
    /// set at the end of this method.
    /// </summary>
    private void Init()
    {
        InitDependencies();

        // Settings is unset while a constructor runs, so at this point the clients are not
        // created; the Settings setter creates them later.
        if (!string.IsNullOrEmpty(Settings?.Hostname))
        {
            InitApis();
        }
        else
        {
            _log.Warn("Api's not initialized, because no Hostname is set");
        }

        _restSharpHelper.LogRequests = true;
    }

    /// <summary>
    /// Fills only the null dependencies, so injected instances are kept. With Settings unset, the
    /// helper built here is the real RestSharpHelper configured from the current WebProxy, Timeout
    /// and CancellationToken.
    /// </summary>
    private void InitDependencies()
    {
        if (_restSharpHelper is null)
        {
            InitRestSharpHelper();
        }

        if (_base64Helper is null)
        {
            // Receives the shared logger; the file wrappers below take no constructor arguments.
            _base64Helper = new Base64Helper(_log);
        }

        if (_fileWrapper is null)
        {
            _fileWrapper = new FileWrapper();
        }

        if (_fileInfoWrapper is null)
        {
            _fileInfoWrapper = new FileInfoWrapper();
        }
    }

    private void InitRestSharpHelper()
    {
        // The property pattern is false both for a null Settings and for UseResponseSimulator
        // false. Only an explicit true selects TestRestSharpHelper, which every client built
        // afterwards then uses.
        if (Settings is { UseResponseSimulator: true })
        {
            _restSharpHelper = new TestRestSharpHelper(_log);
        }
        else
        {
            _restSharpHelper = new RestSharpHelper(_log, WebProxy, Timeout, CancellationToken);
        }
    }

    /// <summary>
    /// Creates fresh client instances on every call, discarding the previous ones. All five share
    /// the one helper that is current at that moment, so InitRestSharpHelper must run first for
    /// them to pick up a new helper.
    /// </summary>
    private void InitApis()
    {
        // Api initializations
        _clientMasterData = new ClientMasterData(_log, _restSharpHelper);
        _diagnosticsAndFunctionalTestsApi = new DiagnosticsAndFunctionalTests(_log, _restSharpHelper);
        _documentManagementApiV120 = new DocumentManagementV120(_log, _restSharpHelper);
        _documentManagementApiV200 = new DocumentManagementV200(_log, _restSharpHelper);
        _identityAndAccessManagement = new IdentityAndAccessManagement(_log, _restSharpHelper);
    }

    /// <summary>
    /// Gives all five clients the same settings object. It must run after InitApis, because it
    /// dereferences each client field.
    /// </summary>
    private void UpdateApiSettings()
    {
        _clientMasterData.Settings = Settings;
        _diagnosticsAndFunctionalTestsApi.Settings = Settings;
        _documentManagementApiV120.Settings = Settings;
        _documentManagementApiV200.Settings = Settings;
        _identityAndAccessManagement.Settings = Settings;
    }

    #endregion

    #region Helper

    /// <summary>
    /// Collects every non-empty piece of error detail in a fixed order: the response Message,
    /// ErrorMessage, then for an ErrorResponse body its error code, description and each additional
    /// message, then the HTTP status. The parts are joined with newlines; for example, Message
    /// "Timeout" with status 404 gives "Timeout\nStatus: '404 - NotFound'". When nothing is found
    /// it returns null, and the caller's LastError becomes null.
    /// </summary>
    private string CreateErrorMessageFromApiResponse(IDatevApiResponse datevApiResponse)
    {
        List<string> messages = new();

        // Message and ErrorMessage are added independently, so a response carrying both
        // contributes two lines.
        if (!string.IsNullOrEmpty(datevApiResponse.Message))
        {
            messages.Add(datevApiResponse.Message);
        }

        if (!string.IsNullOrEmpty(datevApiResponse.ErrorMessage))
        {
            messages.Add(datevApiResponse.ErrorMessage);
        }

        // Only a body parsed as ErrorResponse adds structured detail. The null-conditional reads
        // let an ErrorResponse without an Error object add nothing instead of throwing.
        if (datevApiResponse.ResponseForStatus is ErrorResponse errorResponses)
        {
            if (!string.IsNullOrEmpty(errorResponses.Error?._Error))
            {
                messages.Add(errorResponses.Error._Error);
            }

            if (!string.IsNullOrEmpty(errorResponses.Error?.ErrorDescription))
            {
                messages.Add(errorResponses.Error.ErrorDescription);
            }

            if (errorResponses.Error?.AdditionalMessages is not null && errorResponses.Error.AdditionalMessages.Any())
            {
                // Descriptions are added as they are; string.Join renders a null description as an
                // empty segment between newlines.
                messages.AddRange(errorResponses.Error.AdditionalMessages.Select(e => e.Description));
            }
        }

        // 0 is the default HttpStatusCode value and is skipped along with OK, so a response with
        // no status set adds no status line. The int cast prints the number and the enum name
        // follows it, e.g. "Status: '500 - InternalServerError'".
        if (datevApiResponse.StatusCode != HttpStatusCode.OK && datevApiResponse.StatusCode != 0)
        {
            messages.Add($"Status: '{(int)datevApiResponse.StatusCode} - {datevApiResponse.StatusCode}'");
        }

        // An empty list yields null rather than an empty string, so callers testing with
        // string.IsNullOrEmpty treat both the same.
        if (messages.Any())
        {
            return String.Join("\n", messages);
        }

        return null;
    }

    /// <summary>
    /// Returns and clears one stored error per call, LastError before LastException. With both set,
    /// the first call returns LastError, the second returns the exception's Message and a third
    /// returns null.
    /// </summary>
    public string GetErrorMessage()
    {
        if (!string.IsNullOrEmpty(LastError))
        {
            string value = LastError;
            // Cleared before returning, so the next call falls through to LastException or null.
            LastError = null;
            return value;
        }

        if (LastException != null)
        {
            Exception value = LastException;
            LastException = null;
            return value.Message;
        }

        return null;
    }

    #endregion

    #region Client Master Data

    /// <summary>
    /// Never returns null: the list is created up front, stays empty on a failed response, and
    /// keeps the entries mapped so far if an exception interrupts the loop.
    /// </summary>
    public async Task<List<DmsClient>> ClientMasterDataGetClientsAsync()
    {
        _log.Verbose("ClientMasterDataGetClientsAsync()");

        List<DmsClient> clients = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _clientMasterData.GetClientsAsync();

            // Any other response type, including a success body of a different shape, is handled
            // as a failure.
            if (datevApiResponse.ResponseForStatus is GetClientsResponse200 getClientsResponse)
            {
                foreach (var modelClient in getClientsResponse.Clients)
                {
                    // Status and Type go through EnumConverter with Unknown as the fallback value
                    // passed in, so the mapping has a defined result for values the enums do not
                    // list.
                    StatusEnum statusEnum = EnumConverter.TryConvertEnum(modelClient.Status, StatusEnum.Unknown);
                    TypeEnum typeEnum = EnumConverter.TryConvertEnum(modelClient.Type, TypeEnum.Unknown);

                    DmsClient dmsClient = new(
                        modelClient.Id,
                        modelClient.ClientSince,
                        modelClient.ClientTo,
                        modelClient.DifferingName,
                        modelClient.LegalPersonId,
                        modelClient.Name,
                        modelClient.NaturalPersonId,
                        modelClient.Note,
                        modelClient.Number,
                        statusEnum,
                        typeEnum,
                        modelClient.EstablishmentId,
                        modelClient.FunctionalAreaId
                    );

                    clients.Add(dmsClient);
                }
            }
            else
            {
                _log.Error("ClientMasterData GetClients() failed");
                _log.Error(datevApiResponse.ToString());
                // The built message, not the raw response text, is stored, so GetErrorMessage
                // returns the joined details and status line.
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return clients;
    }

    #endregion
    
    #region Diagnostics and functional tests
    
    /// <summary>
    /// The result reflects only the echo call; the domains query that follows is diagnostic
    /// logging.
    /// </summary>
    public async Task<bool> DiagGetEchoAsync()
    {
        _log.Verbose("DiagGetEchoAsync()");
        
        bool success = false;

        try
        {
            // A non-success echo response leaves success false but still continues to the domains
            // query below.
            IDatevApiResponse datevApiResponse = await _diagnosticsAndFunctionalTestsApi.GetEchoAsync();

            if (datevApiResponse.ResponseForStatus is GetEchoResponse200 getEchoResponse)
            {
                _log.Verbose($"Echo - Id: '{getEchoResponse.Echo.Id}', EchoMessage: '{getEchoResponse.Echo.EchoMessage}'");
                success = true;
            }
            else
            {
                _log.Error("DMS GetEcho() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }

            // The inner try keeps a GetDomainsAsync failure from touching success or
            // LastException; it is only logged.
            try
            {
                // The null-conditional and the as cast yield null for a null response or for a
                // body that is not the success type, and the listing below is then skipped.
                Models.Diag.Internal.Responses.GetDomainsResponse200? getDomainsResponse = (await _diagnosticsAndFunctionalTestsApi.GetDomainsAsync())?.ResponseForStatus as Models.Diag.Internal.Responses.GetDomainsResponse200;

                if (getDomainsResponse is not null)
                {
                    // Logged at Debug level, so the domain names appear only when that level is
                    // enabled.
                    _log.Debug($"GetDomains found {getDomainsResponse.Domains.Count} domains");
                    foreach (Models.Diag.Internal.Domain domain in getDomainsResponse.Domains)
                    {
                        _log.Debug($"- Domain: '{domain.Name}'");
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Exception(ex);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
            success = false;
        }

        return success;
    }
    
    #endregion

    #region DMS REST API (V1.2.0)

    /// <summary>
    /// Returns saved documents (9.2.9)
    /// </summary>
    /// <returns>A <see cref="List{Document}"/> object.</returns>
    [Obsolete]
    public async Task<List<V120.Document>?> DmsGetDocumentsAsync()
    {
        _log.Verbose("DmsGetDocumentsAsync()");

        // Never null on return. Each document's nested values (class, users, domain, folder,
        // references, register) are rebuilt into public types by reading their members directly.
        // If one of them is null, the resulting exception ends the loop and the documents mapped
        // before it are returned, with LastException set.
        List<V120.Document> documents = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV120.GetDocuments();

            // Any response other than the success type leaves the list empty and fills LastError.
            if (datevApiResponse.ResponseForStatus is GetDocumentsResponse200 getDocumentsResponse)
            {
                foreach (Internal.Document document in getDocumentsResponse.Documents)
                {
                    V120.Document value = new()
                    {
                        Amount = document.Amount,
                        Application = document.Application,
                        CaseNumber = document.CaseNumber,
                        ChangeDateTime = document.ChangeDateTime,
                        CheckedOut = document.CheckedOut,
                        Class = new(document.Class.Id, document.Class.Name),
                        CorrespondencePartnerGuid = document.CorrespondencePartnerGuid,
                        CorrespondencePartnerFirmNumber = document.CorrespondencePartnerFirmNumber,
                        CostAmount = document.CostAmount,
                        CostDate = document.CostDate,
                        Cost1Nr = document.Cost1Nr,
                        Cost2Nr = document.Cost2Nr,
                        CreateDateTime = document.CreateDateTime,
                        CreationUser = new(document.CreationUser.Name, document.CreationUser.IsDeleted, document.CreationUser.IsUserGroup, document.CreationUser.Id),
                        Description = document.Description,
                        Domain = new(document.Domain.Id, document.Domain.Name),
                        EmployeeNr = document.EmployeeNr,
                        ExportDateTime = document.ExportDateTime,
                        Extensions = document.Extensions,
                        Folder = new(document.Folder.Id, document.Folder.Name),
                        IsVorgangsmappe = document.IsVorgangsmappe,
                        ImportDateTime = document.ImportDateTime,
                        Inbox = document.Inbox,
                        InboxDate = document.InboxDate,
                        IndividualProperty1 = document.IndividualProperty1,
                        IndividualProperty2 = document.IndividualProperty2,
                        IndividualProperty3 = document.IndividualProperty3,
                        IndividualProperty4 = document.IndividualProperty4,
                        IndividualProperty5 = document.IndividualProperty5,
                        IndividualProperty6 = document.IndividualProperty6,
                        IndividualProperty7 = document.IndividualProperty7,
                        IndividualProperty8 = document.IndividualProperty8,
                        IndividualProperty9 = document.IndividualProperty9,
                        IndividualProperty10 = document.IndividualProperty10,
                        IndividualReference1 = new(document.IndividualReference1.Id, document.IndividualReference1.Name),
                        IndividualReference2 = new(document.IndividualReference2.Id, document.IndividualReference2.Name),
                        Keywords = document.Keywords,
                        Month = document.Month,
                        MoreYears = document.MoreYears,
                        NoteNetto = document.NoteNetto,
                        Number = document.Number,
                        Order = document.Order,
                        OrderYear = document.OrderYear,
                        Outbox = document.Outbox,
                        OutboxDate = document.OutboxDate,
                        OutboxParked = document.OutboxParked,
                        Priority = document.Priority,
                        ReadOnly = document.ReadOnly,
                        ReceiptDate = document.ReceiptDate,
                        ReceiptNumber = document.ReceiptNumber,
                        ReferenceFile = document.ReferenceFile,
                        Register = new(document.Register.Id, document.Register.Name),
                        RevisionUser = new(document.RevisionUser.Name, document.RevisionUser.IsDeleted, document.RevisionUser.IsUserGroup, document.RevisionUser.Id),
                        ShowNote = document.ShowNote,
                        StateId = document.StateId,
                        User = new(document.User.Name, document.User.IsDeleted, document.User.IsUserGroup, document.User.Id),
                        Year = document.Year,
                        Id = document.Id
                    };

                    documents.Add(value);
                }
            }
            else
            {
                _log.Error("DMS GetDocuments() failed");
                _log.Error(datevApiResponse.ToString());
                // Here LastError is the response's ToString text rather than the message built by
                // CreateErrorMessageFromApiResponse.
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return documents;
    }

    /// <summary>
    /// Upload a file and create a new document (9.2.11)
    /// </summary>
    /// <param name="file">Absolute file path</param>
    /// <param name="dmsClass">Document class</param>
    /// <param name="dmsDomainId">Optional domain ID</param>
    /// <param name="belegStateId">Optional state ID for document class 'Beleg'</param>
    /// <returns>A <see cref="V120.Document" /> object.</returns>
    [Obsolete]
    public async Task<V120.Document?> DmsPostDocumentsAsync(string file, string datevUserId, string datevClientId, DmsClass dmsClass, int? dmsDomainId = null, int? dmsFolderId = null, int? dmsRegisterId = null, int? belegStateId = null)
    {
        _log.Verbose($"DmsPostDocumentsAsync( file: '{file}', DmsClass: '{dmsClass}', dmsDomainId: '{dmsDomainId}', belegStateId: '{belegStateId}' )");

        // The existence check sits outside the try, so a missing file reaches the caller as
        // FileNotFoundException instead of being stored in LastException.
        if (!_fileWrapper.Exists(file))
        {
            throw new FileNotFoundException($"file '{file}' does not exist!");
        }

        // Stays null unless the server answers with the success type and the parse succeeds.
        V120.Document? document = null;

        try
        {
            if (dmsRegisterId.HasValue)
            {
                Internal.Register dmsRegister = new(dmsRegisterId.Value);
            }

            List<StructureItemDocumentPost> structureItemDocumentPosts = new();

            IFileInfoWrapper fileInfoWrapper = _fileInfoWrapper.Construct(file);

            DateTime creationTime = fileInfoWrapper.CreationTime;
            DateTime lastWriteTime = fileInfoWrapper.LastWriteTime;

            StructureItemFile structureItemFile = new(creationTime, lastWriteTime, _base64Helper.Base64EncodeFile(file));

            StructureItemDocumentPost structureItemDocumentPost = new(Path.GetFileName(file), 1, 1, 0, structureItemFile);
            structureItemDocumentPosts.Add(structureItemDocumentPost);

            Guid datevGuidUserId = Guid.Parse(datevUserId);
            Guid datevGuidClientId = Guid.Parse(datevClientId);

            Internal.User user = new(datevGuidUserId);

            // CreatePostDocumentModel builds the whole request on its own, including encoding the
            // file and parsing both ids. A malformed GUID string throws FormatException, which the
            // catch below stores.
            DocumentPost documentPost = CreatePostDocumentModel(file, datevUserId, datevClientId, dmsClass, dmsDomainId, dmsFolderId, dmsRegisterId, belegStateId);

            _log.Verbose($"DocumentPost: '{documentPost}'", VerbosityLevel.Detailed);

            IDatevApiResponse datevApiResponse = await _documentManagementApiV120.PostDocuments(documentPost);

            // On success the result comes from ParseDmsDocumentFromResponse; on any other response
            // the method returns null with LastError set.
            if (datevApiResponse.ResponseForStatus is PostDocumentsResponse200 postDocumentsResponse)
            {
                _log.Debug($"postDocumentsResponse.Document: '{postDocumentsResponse.Document}'");

                document = ParseDmsDocumentFromResponse(postDocumentsResponse);
            }
            else
            {
                _log.Error("DMS PostDocuments() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return document;
    }

    /// <summary>
    /// Creates a <see cref="DocumentPost">Document Post object</see> model for import.
    /// </summary>
    /// <param name="file">Absolute file path</param>
    /// <param name="dmsClass">Document class</param>
    /// <param name="dmsDomainId">Optional domain ID</param>
    /// <param name="belegStateId">Optional state ID for document class 'Beleg'</param>
    [Obsolete]
    private DocumentPost CreatePostDocumentModel(string file, string datevUserId, string datevClientId, DmsClass dmsClass, int? dmsDomainId = null,
        int? dmsFolderId = null, int? dmsRegisterId = null, int? belegStateId = null)
    {
        // The DmsClass member's numeric value is sent as the class id.
        Internal.Class httpsWwwDatevDeClass = new((int)dmsClass);
        Internal.DocumentDomain? documentDomain = null;

        // Domain, folder and register are included only when an id is given; otherwise each stays
        // null in the request.
        if (dmsDomainId.HasValue)
        {
            documentDomain = new(dmsDomainId.Value);
        }
        
        Internal.DocumentFolder? documentFolder = null;
        
        if (dmsFolderId.HasValue)
        {
            documentFolder = new(dmsFolderId.Value);
        }

        Internal.Register? dmsRegister = null;

        if (dmsRegisterId.HasValue)
        {
            dmsRegister = new(dmsRegisterId.Value);
        }
        
        // A v1.2.0 upload is posted with belegStateId, or with state id 5 when none is given.
        int? processingStatusDescription = belegStateId ?? 5;
        
        // The request carries exactly one structure item, holding the file name without its
        // directory, the file's timestamps and its encoded content.
        List<StructureItemDocumentPost> structureItemDocumentPosts = new();

        IFileInfoWrapper fileInfoWrapper = _fileInfoWrapper.Construct(file);
        
        DateTime creationTime = fileInfoWrapper.CreationTime;
        DateTime lastWriteTime = fileInfoWrapper.LastWriteTime;

        // Encoding reads the whole file here, while the request is being built.
        StructureItemFile structureItemFile = new(creationTime, lastWriteTime, _base64Helper.Base64EncodeFile(file));

        StructureItemDocumentPost structureItemDocumentPost = new(Path.GetFileName(file), 1, 1, 0, structureItemFile);
        structureItemDocumentPosts.Add(structureItemDocumentPost);

        // Guid.Parse throws FormatException for text that is not a GUID, which stops the build
        // before any request is sent. The parsed client id becomes the correspondence partner.
        Guid datevGuidUserId = Guid.Parse(datevUserId);
        Guid datevGuidClientId = Guid.Parse(datevClientId);

        Internal.User user = new(datevGuidUserId);

        // Several fields are fixed here: amount 1, cost amount 1, the local current time as cost
        // date, and the application and description literals. All other optional metadata is sent
        // as null.
        return new DocumentPost(
            amount: 1,
            application: "evdanor.",
            _class: httpsWwwDatevDeClass, //doc class
            correspondencePartnerGuid: datevGuidClientId, //client
            costAmount: 1f,
            costDate: DateTime.Now,
            cost1Nr: null,
            cost2Nr: null,
            description: "Test",
            domain: documentDomain,
            folder: documentFolder,
            individualReference1: null,
            individualReference2: null,
            individualProperty1: null,
            individualProperty2: null,
            individualProperty3: null,
            individualProperty4: null,
            individualProperty5: null,
            individualProperty6: null,
            individualProperty7: null,
            individualProperty8: null,
            individualProperty9: null,
            individualProperty10: null,
            keywords: null,
            month: null,
            moreYears: null,
            noteNetto: null,
            receiptDate: null,
            receiptNumber: null,
            referenceFile: null,
            register: dmsRegister,
            stateId: processingStatusDescription,
            structureItems: structureItemDocumentPosts,
            user: user,
            year: null
        );
    }

    /// <summary>
    /// Creates a <see cref="V120.Document">Document object</see> based on the <see cref="PostDocumentsResponse200">PostDocumentsResponse object</see>.
    /// </summary>
    [Obsolete]
    private V120.Document ParseDmsDocumentFromResponse(PostDocumentsResponse200 postDocumentsResponse)
    {
        // Class, CreationUser, Domain and User are read directly and so must be present in the
        // response. Folder, both individual references and RevisionUser fall back to empty default
        // objects when absent.
        Internal.Document document = postDocumentsResponse.Document;

        Models.DMS.Public.Class dmsClass = new(document.Class.Id, document.Class.Name);
        DmsUser documentCreationUser = new(document.CreationUser.Name, document.CreationUser.IsDeleted, document.CreationUser.IsUserGroup, document.CreationUser.Id);
        Models.DMS.Public.DocumentDomain documentDomain = new(document.Domain.Id, document.Domain.Name);

        Models.DMS.Public.DocumentFolder documentFolder = new();
        
        if (document.Folder is not null)
        {
            documentFolder = new(document.Folder.Id, document.Folder.Name);
        }

        Models.DMS.Public.DocumentIndividualReference documentIndividualReference1 = new();

        if (document.IndividualReference1 is not null)
        {
            documentIndividualReference1 = new(document.IndividualReference1.Id, document.IndividualReference1.Name);
        }
        
        Models.DMS.Public.DocumentIndividualReference documentIndividualReference2 = new();

        if (document.IndividualReference2 is not null)
        {
            documentIndividualReference2 = new(document.IndividualReference2.Id, document.IndividualReference2.Name);
        }

        // Register is always created; a missing register gives one with null id and name instead
        // of an exception.
        Models.DMS.Public.Register register = new(document.Register?.Id, document.Register?.Name);
        DmsUser revisionUser = new();

        if (document.RevisionUser is not null)
        {
            revisionUser = new(document.RevisionUser.Name, document.RevisionUser.IsDeleted, document.RevisionUser.IsUserGroup, document.RevisionUser.Id);
        }

        DmsUser user = new(document.User.Name, document.User.IsDeleted, document.User.IsUserGroup, document.User.Id);

        // Arguments are positional and follow the V120.Document constructor's order. Several
        // neighbours share a type, such as the ten individual properties, so a swapped pair would
        // still compile.
        return new V120.Document(document.Amount, document.Application, document.CaseNumber, document.ChangeDateTime, document.CheckedOut, dmsClass,
            document.CorrespondencePartnerGuid, document.CorrespondencePartnerFirmNumber, document.CostAmount, document.CostDate, document.Cost1Nr, document.Cost2Nr, document.CreateDateTime,
            documentCreationUser, document.Description, documentDomain, document.EmployeeNr, document.ExportDateTime, document.Extensions, documentFolder, document.IsVorgangsmappe,
            document.ImportDateTime, document.Inbox, document.InboxDate, document.IndividualProperty1, document.IndividualProperty2, document.IndividualProperty3,
            document.IndividualProperty4, document.IndividualProperty5, document.IndividualProperty6, document.IndividualProperty7, document.IndividualProperty8,
            document.IndividualProperty9, document.IndividualProperty10, documentIndividualReference1, documentIndividualReference2, document.Keywords, document.Month,
            document.MoreYears, document.NoteNetto, document.Number, document.Order, document.OrderYear, document.Outbox, document.OutboxDate, document.OutboxParked,
            document.Priority, document.ReadOnly, document.ReceiptDate, document.ReceiptNumber, document.ReferenceFile, register,
            revisionUser, document.ShowNote, document.StateId, user, document.Year, document.Id);
    }

    #endregion

    #region DMS REST API (V2.0.0)

    /// <summary>
    /// Converts a single created document. Any conversion failure is logged and turned into null,
    /// so in that case DmsPostDocumentsV2Async returns null without setting LastError or
    /// LastException.
    /// </summary>
    private V200.Document? TryParseDmsDocumentFromResponse(DocumentV200 doc)
    {
        try
        {
            // Each nested value goes through a DmsModelConverter.Convert overload chosen by its
            // type; scalar fields are copied directly.
            return new V200.Document
            {
                AcknowledgeBy = DmsModelConverter.Convert(doc.AcknowledgeBy),
                Amount = doc.Amount,
                Application = doc.Application,
                _Class = DmsModelConverter.Convert(doc._Class),
                _ReadOnly = doc._ReadOnly,
                CaseNumber = doc.CaseNumber,
                ChangeDateTime = doc.ChangeDateTime,
                CheckedOut = doc.CheckedOut,
                CorrespondencePartnerFirmNumber = doc.CorrespondencePartnerFirmNumber,
                CorrespondencePartnerGuid = doc.CorrespondencePartnerGuid,
                CostDate = doc.CostDate,
                CostNumber1 = doc.CostNumber1,
                CostNumber2 = doc.CostNumber2,
                CostQuantity = doc.CostQuantity,
                CreateDateTime = doc.CreateDateTime,
                CreationUser = DmsModelConverter.Convert(doc.CreationUser),
                DeletionDate = doc.DeletionDate,
                Description = doc.Description,
                Domain = DmsModelConverter.Convert(doc.Domain),
                Employee = DmsModelConverter.Convert(doc.Employee),
                Folder = DmsModelConverter.Convert(doc.Folder),
                IsBinder = doc.IsBinder,
                IndividualProperty1 = doc.IndividualProperty1,
                IndividualProperty2 = doc.IndividualProperty2,
                IndividualProperty3 = doc.IndividualProperty3,
                IndividualProperty4 = doc.IndividualProperty4,
                IndividualProperty5 = doc.IndividualProperty5,
                IndividualProperty6 = doc.IndividualProperty6,
                IndividualProperty7 = doc.IndividualProperty7,
                IndividualProperty8 = doc.IndividualProperty8,
                IndividualProperty9 = doc.IndividualProperty9,
                IndividualProperty10 = doc.IndividualProperty10,
                IndividualReference1 = DmsModelConverter.Convert(doc.IndividualReference1),
                IndividualReference2 = DmsModelConverter.Convert(doc.IndividualReference2),
                Keywords = doc.Keywords,
                Month = doc.Month,
                MoreYears = doc.MoreYears,
                Note = DmsModelConverter.Convert(doc.Note),
                Order = DmsModelConverter.Convert(doc.Order),
                Priority = doc.Priority,
                PropertyTemplate = DmsModelConverter.Convert(doc.PropertyTemplate),
                ReceiptDate = doc.ReceiptDate,
                ReceiptNumber = doc.ReceiptNumber,
                ReferenceFile = doc.ReferenceFile,
                Register = DmsModelConverter.Convert(doc.Register),
                RevisionUser = DmsModelConverter.Convert(doc.RevisionUser),
                SecureArea = DmsModelConverter.Convert(doc.SecureArea),
                State = DmsModelConverter.Convert(doc.State),
                StructureItems = DmsModelConverter.Convert(doc.StructureItems),
                User = DmsModelConverter.Convert(doc.User),
                Year = doc.Year,
                Number = doc.Number,
                ExportDateTime = doc.ExportDateTime,
                Extensions = doc.Extensions,
                IsShared = doc.IsShared,
                ImportDateTime = doc.ImportDateTime,
                Inbox = doc.Inbox,
                InboxDate = doc.InboxDate,
                Outbox = doc.Outbox,
                OutboxDate = doc.OutboxDate,
                OutboxParked = doc.OutboxParked,
                Id = doc.Id
            };
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            return null;
        }
    }

    /// <summary>
    /// Builds a three-level tree from the v1.2.0 client: each domain gets its folders and each
    /// folder its registers, in response order.
    /// </summary>
    [Obsolete]
    public async Task<List<DmsDomain>> DmsGetDomainsAsync()
    {
        _log.Verbose("DmsGetDomainsAsync()");

        List<DmsDomain> domains = new();

        try
        {
            // Calls the v1.2.0 client even though it sits in the v2.0.0 region;
            // DmsGetDomainsV2Async is the v2.0.0 counterpart.
            IDatevApiResponse datevApiResponse = await _documentManagementApiV120.GetDomains();

            if (datevApiResponse.ResponseForStatus is Models.DMS.Internal.Responses.GetDomainsResponse200 getDomainsResponse)
            {
                foreach (Models.DMS.Internal.Domain datevDomain in getDomainsResponse.Domains)
                {
                    DmsDomain dmsDomain = new(datevDomain.Id, datevDomain.Name);

                    foreach (DomainFolder datevFolder in datevDomain.Folders)
                    {
                        DmsDomainFolder dmsFolder = new(datevFolder.Id, datevFolder.Name);

                        foreach (Models.DMS.Internal.Register datevRegister in datevFolder.Registers)
                        {
                            DmsRegister dmsRegister = new(datevRegister.Id, datevRegister.Name);
                            dmsFolder.Registers.Add(dmsRegister);
                        }

                        dmsDomain.Folders.Add(dmsFolder);
                    }

                    domains.Add(dmsDomain);
                }
            }
            else
            {
                _log.Error("DMS GetDomains() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return domains;
    }

    /// <summary>
    /// Each state lists valid classes only as ids. They become Class objects with an empty name, so
    /// callers get no class names from here.
    /// </summary>
    [Obsolete]
    public async Task<List<Models.DMS.Public.DocumentState>?> DmsGetDocumentStatesAsync()
    {
        _log.Verbose("DmsGetDocumentStatesAsync()");

        List<Models.DMS.Public.DocumentState> states = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV120.GetDocumentStates();

            if (datevApiResponse.ResponseForStatus is GetDocumentStatesResponse200 getDocumentStatesResponse)
            {
                foreach (Models.DMS.Internal.DocumentState documentState in getDocumentStatesResponse.DocumentStates)
                {
                    Models.DMS.Public.DocumentState value = new(documentState.Id, documentState.Description);

                    foreach (int validDocumentClass in documentState.ValidDocumentClasses)
                    {
                        value.ValidDocumentClasses.Add(new Models.DMS.Public.Class(validDocumentClass, ""));
                    }

                    states.Add(value);
                }
            }
            else
            {
                _log.Error("DMS GetDocumentStates() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return states;
    }

    /// <summary>
    /// Starts from a default Info, so the result is never null. On failure callers receive that
    /// default and have to consult GetErrorMessage to tell it apart from real data.
    /// </summary>
    [Obsolete]
    public async Task<V120.Info> DmsGetInfoAsync()
    {
        _log.Verbose("DmsGetInfoAsync()");

        V120.Info info = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV120.GetInfo();

            if (datevApiResponse.ResponseForStatus is GetInfoResponse200 getInfoResponse)
            {
                // Feature, version, data path, install flag and id are copied as received; nothing
                // is validated here.
                info = new(getInfoResponse.Info.Feature, getInfoResponse.Info.Version, getInfoResponse.Info.DataPath, getInfoResponse.Info.IsClientInstalled, getInfoResponse.Info.Id);
            }
            else
            {
                _log.Error("DMS GetInfo() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return info;
    }
    
    /// <summary>
    /// Performs the same field mapping as TryParseDmsDocumentFromResponse but inline and without a
    /// per-document guard. An exception in any conversion ends the loop, returning the documents
    /// mapped before it and setting LastException.
    /// </summary>
    public async Task<List<V200.Document>?> DmsGetDocumentsV2Async()
    {
        _log.Verbose("DmsGetDocumentsV2Async()");

        List<V200.Document> documents = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV200.GetDocuments();

            if (datevApiResponse.ResponseForStatus is GetDocumentsResponse200V200 getDocumentsResponse)
            {
                foreach (DocumentV200 document in getDocumentsResponse.Documents)
                {
                    V200.Document value = new()
                    {
                        AcknowledgeBy = DmsModelConverter.Convert(document.AcknowledgeBy),
                        Amount = document.Amount,
                        Application = document.Application,
                        CaseNumber = document.CaseNumber,
                        ChangeDateTime = document.ChangeDateTime,
                        CheckedOut = document.CheckedOut,
                        _Class = DmsModelConverter.Convert(document._Class),
                        CorrespondencePartnerGuid = document.CorrespondencePartnerGuid,
                        CorrespondencePartnerFirmNumber = document.CorrespondencePartnerFirmNumber,
                        CostQuantity = document.CostQuantity,
                        CostDate = document.CostDate,
                        CostNumber1 = document.CostNumber1,
                        CostNumber2 = document.CostNumber2,
                        CreateDateTime = document.CreateDateTime,
                        CreationUser = DmsModelConverter.Convert(document.CreationUser),
                        DeletionDate = document.DeletionDate,
                        Description = document.Description,
                        Domain = DmsModelConverter.Convert(document.Domain),
                        Employee = DmsModelConverter.Convert(document.Employee),
                        ExportDateTime = document.ExportDateTime,
                        Extensions = document.Extensions,
                        Folder = DmsModelConverter.Convert(document.Folder),
                        IsBinder = document.IsBinder,
                        IsShared = document.IsShared,
                        ImportDateTime = document.ImportDateTime,
                        Inbox = document.Inbox,
                        InboxDate = document.InboxDate,
                        IndividualProperty1 = document.IndividualProperty1,
                        IndividualProperty2 = document.IndividualProperty2,
                        IndividualProperty3 = document.IndividualProperty3,
                        IndividualProperty4 = document.IndividualProperty4,
                        IndividualProperty5 = document.IndividualProperty5,
                        IndividualProperty6 = document.IndividualProperty6,
                        IndividualProperty7 = document.IndividualProperty7,
                        IndividualProperty8 = document.IndividualProperty8,
                        IndividualProperty9 = document.IndividualProperty9,
                        IndividualProperty10 = document.IndividualProperty10,
                        IndividualReference1 = DmsModelConverter.Convert(document.IndividualReference1),
                        IndividualReference2 = DmsModelConverter.Convert(document.IndividualReference2),
                        Keywords = document.Keywords,
                        Month = document.Month,
                        MoreYears = document.MoreYears,
                        Note = DmsModelConverter.Convert(document.Note),
                        Number = document.Number,
                        Order = DmsModelConverter.Convert(document.Order),
                        Outbox = document.Outbox,
                        OutboxDate = document.OutboxDate,
                        OutboxParked = document.OutboxParked,
                        Priority = document.Priority,
                        PropertyTemplate = DmsModelConverter.Convert(document.PropertyTemplate),
                        _ReadOnly = document._ReadOnly,
                        ReceiptDate = document.ReceiptDate,
                        ReceiptNumber = document.ReceiptNumber,
                        ReferenceFile = document.ReferenceFile,
                        Register = DmsModelConverter.Convert(document.Register),
                        RevisionUser = DmsModelConverter.Convert(document.RevisionUser),
                        SecureArea = DmsModelConverter.Convert(document.SecureArea),
                        State = DmsModelConverter.Convert(document.State),
                        StructureItems = DmsModelConverter.Convert(document.StructureItems),
                        User = DmsModelConverter.Convert(document.User),
                        Year = document.Year,
                        Id = document.Id
                    };

                    documents.Add(value);
                }
            }
            else
            {
                _log.Error("DMS GetDocuments() failed");
                _log.Error(datevApiResponse.ToString());
                // Failure text is the response's ToString, as in the v1.2.0 variant.
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return documents;
    }

    /// <summary>
    /// Uploading a file and use REST API V2.0.0 if the file upload was successful.
    /// </summary>
    /// <param name="file">Absolute file path</param>
    /// <param name="dmsFeature">DMS Feature (DocumentManagement or DocumentManagementOutbox)</param>
    /// <param name="classId">Document class (1 = 'Register', 2 = 'Document', 3 = 'Vorgangsmappe', 4 = 'Special', 5 = 'Beleg')</param>
    /// <param name="domainId">Optional domain ID</param>
    /// <param name="folderId">Optional Folder ID</param>
    /// <param name="registerId">Optional Register ID</param>
    /// <param name="documentStateId">The documents state (from DMS structure)</param>
    /// <param name="userId">The users guid</param>
    /// <param name="correspondencePartnerGuid">The correspondence partner guid</param>
    /// <param name="description">Optional description for the optionally selected property template</param>
    /// <param name="propertyTemplateId">Optional property template Id</param>
    /// <returns>A <see cref="V200.Document" /> object.</returns>
    public async Task<Models.DMS.Public.V200.Document?> DmsPostDocumentsV2Async(string file, DmsFeature dmsFeature, int classId,
        int? domainId, int? folderId, int? registerId, int documentStateId, string userId,
        string correspondencePartnerGuid, string description, int? propertyTemplateId = null)
    {
        // Logged at Info level, unlike the Verbose entry logs of the other methods.
        _log.Info($"DmsPostDocumentsV2Async( file: '{file}', DmsFeature: '{dmsFeature}' )");

        if (!_fileWrapper.Exists(file))
        {
            throw new FileNotFoundException($"file '{file}' does not exist!");
        }

        Models.DMS.Public.V200.Document? document = null;

        try
        {
            // Step one uploads only the file content. The returned DocumentFile.Id links that
            // upload to the document created in step two, and a failed upload stops here without
            // sending the create request.
            IDatevApiResponse postDocumentFilesResponse = await _documentManagementApiV200.PostDocumentFiles(file);

            if (postDocumentFilesResponse.ResponseForStatus is PostDocumentFilesResponse200 responseForStatus)
            {
                // The id may be null; it is passed on unchanged into the structure item of the
                // create request.
                int? documentId = responseForStatus.DocumentFile.Id;

                _log.Verbose($"documentId: '{documentId}'", VerbosityLevel.Detailed);

                // Building the model parses userId, so a malformed value throws here, after the
                // file upload has already succeeded; the catch below stores that exception.
                DocumentCreateV200 documentCreateV200 = CreatePostDocumentModelV2(file, dmsFeature, documentId, DmsClass.Dokument, classId, domainId, 
                    folderId, registerId, documentStateId, userId, correspondencePartnerGuid,
                    description, propertyTemplateId);

                _log.Verbose($"documentCreate: '{documentCreateV200}'", VerbosityLevel.Detailed);

                IDatevApiResponse documentDatevApiResponse = await _documentManagementApiV200.PostDocuments(documentCreateV200);

                // A failed create returns null with LastError set. Nothing here removes the file
                // uploaded in step one.
                if (documentDatevApiResponse.ResponseForStatus is PostDocumentsCreateResponse200 postDocumentsCreateResponse200)
                {
                    _log.Debug($"PostDocumentsCreateResponse200.Document: '{postDocumentsCreateResponse200.Document}'");

                    // May still be null if conversion fails; see TryParseDmsDocumentFromResponse.
                    document = TryParseDmsDocumentFromResponse(postDocumentsCreateResponse200.Document);
                }
                else
                {
                    _log.Error("DMS PostDocuments() failed");
                    _log.Error(documentDatevApiResponse.ToString());
                    LastError = documentDatevApiResponse.ToString();
                }   
            }
            else
            {
                _log.Error("DMS PostDocumentFiles() failed");
                _log.Error(postDocumentFilesResponse.ToString());
                LastError = postDocumentFilesResponse.ToString();
            } 
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return document;
    }

    /// <summary>
    /// Get domains and return a list with domains and folder with registers
    /// </summary>
    /// <returns>A <see cref="List{DomainV200}">DomainV200</see> object.</returns>
    public async Task<List<Models.DMS.Public.V200.Domain>?> DmsGetDomainsV2Async()
    {
        _log.Verbose("DmsGetDomainsV2Async()");

        // Never null on return, since this list is returned on every path.
        List<Models.DMS.Public.V200.Domain> domains = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV200.GetDomains();

            if (datevApiResponse.ResponseForStatus is GetDomainsResponse200V200 getDomainsResponse)
            {
                foreach (DomainV200 datevDomain in getDomainsResponse.Domains)
                {
                    // CorrespondencePartner is always created, holding nulls when the source has
                    // none, so callers can read it without a null check.
                    Models.DMS.Public.V200.Domain dmsDomain = new(datevDomain.Id, datevDomain.Name, datevDomain.IsSelected)
                    {
                        CorrespondencePartner = new(datevDomain.CorrespondencePartner?.Domain, datevDomain.CorrespondencePartner?.Link)
                    };

                    // Folder can be null in the response; the domain is then added with no
                    // folders.
                    if (datevDomain.Folder is not null)
                    {
                        foreach (FolderV200 datevFolder in datevDomain.Folder)
                        {
                            Models.DMS.Public.V200.Folder dmsFolder = new(datevFolder.Id, datevFolder.Name);

                            // Registers are iterated without a null check, so a folder without a
                            // register list throws and ends the whole mapping with the domains
                            // added so far.
                            foreach (RegisterV200 datevRegister in datevFolder.Registers)
                            {
                                Models.DMS.Public.Register dmsRegister = new(datevRegister.Id, datevRegister.Name);
                                dmsFolder.Registers.Add(dmsRegister);
                            }

                            dmsDomain.Folder.Add(dmsFolder);
                        }
                    }

                    domains.Add(dmsDomain);
                }
            }
            else
            {
                _log.Error("DMS GetDomains() failed");
                _log.Error(datevApiResponse.ToString());
                // Uses the built message, so GetErrorMessage returns the joined details and status
                // line.
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            // Unlike the other methods, this catch also fills LastError with the exception
            // message. GetErrorMessage therefore returns that text first and the same exception's
            // Message again on the following call.
            LastError = ex.Message;
            LastException = ex;
        }

        return domains;
    }

    /// <summary>
    /// Get states (needed for creating documents)
    /// </summary>
    /// <returns>A <see cref="List{StateV200}">StateV200</see> object.</returns>
    public async Task<List<V200.State>?> DmsGetDocumentStatesV2Async()
    {
        _log.Verbose("DmsGetDocumentStatesV2Async()");

        List<V200.State> states = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV200.GetDocumentStates();

            // Any other response leaves the list empty and stores the response's ToString text as
            // LastError.
            if (datevApiResponse.ResponseForStatus is GetDocumentStatesResponse200V200 getDocumentStatesResponse1V200)
            {
                foreach (Internal.V200.State state in getDocumentStatesResponse1V200.States)
                {
                    // The valid classes are passed through unchanged, with no per-class conversion
                    // as in the v1.2.0 variant.
                    V200.State value = new (state.Id, state.Name, state.ValidDocumentClasses);
                    states.Add(value);
                }
            }
            else
            {
                _log.Error("DMS GetDocumentStates() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return states;
    }
    
    public async Task<V200.Info?> DmsGetInfoV2Async()
    {
        _log.Verbose("DmsGetInfoV2Async()");

        // The default has null fields and version 0; it is what callers receive when the call
        // fails.
        V200.Info info = new(null, null, 0, null, null);

        try
        {
            IDatevApiResponse datevApiResponse = await _documentManagementApiV200.GetInfo();

            if (datevApiResponse.ResponseForStatus is GetInfoResponse200V200 getInfoResponse)
            {
                string? environment = getInfoResponse.Info.Environment;
                string? feature = getInfoResponse.Info.Feature;
                float? version = getInfoResponse.Info.Version;
                string? dataPath = getInfoResponse.Info.DataPath;
                bool? isClientInstalled = getInfoResponse.Info.IsClientInstalled;;
                
                // version.Value throws InvalidOperationException when the response carries no
                // version. The catch then keeps the default info and stores that exception.
                info = new V200.Info(environment, feature, version.Value, dataPath, isClientInstalled, getInfoResponse.Info.Id);
            }
            else
            {
                _log.Error("DMS GetInfo() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return info;
    }

    /// <summary>
    /// Get information about property templates.
    /// </summary>
    /// <returns>A <see cref="List{PropertyTemplate}">PropertyTemplate</see> object.</returns>
    public async Task<List<Models.DMS.Public.V200.PropertyTemplate>?> DmsGetPropertyTemplatesAsync()
    {
        _log.Verbose("DmsGetPropertyTemplatesAsync()");

        List<Models.DMS.Public.V200.PropertyTemplate> propertyTemplates = new();

        try
        {
            // Templates come from the v2.0.0 client; DmsGetStructureAsync uses this list as one of
            // its four parts.
            IDatevApiResponse datevApiResponse = await _documentManagementApiV200.GetPropertyTemplates();

            if (datevApiResponse.ResponseForStatus is GetPropertyTemplatesResponse200 getPropertyTemplatesResponse)
            {
                foreach (Models.DMS.Internal.PropertyTemplate propertyTemplate in getPropertyTemplatesResponse.PropertyTemplates)
                {
                    // Each template keeps its document class and inbox and outbox type numbers as
                    // given; no filtering by class happens here.
                    Models.DMS.Public.V200.PropertyTemplate value = new(propertyTemplate.Id, propertyTemplate.Name, propertyTemplate.DocumentClass,
                        propertyTemplate.InboxDocumentTypeNumber, propertyTemplate.OutboxDocumentTypeNumber);
                    
                    propertyTemplates.Add(value);
                }
            }
            else
            {
                _log.Error("DMS GetPropertyTemplatesAsync() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return propertyTemplates;
    }
    
    /// <summary>
    /// Creates a <see cref="DocumentCreateV200">DocumentCreate object</see> model for import.
    /// </summary>
    /// <param name="file">Absolute path to the imported file.</param>
    /// <param name="dmsFeature">DMS Feature (DocumentManagement or DocumentManagementOutbox)</param>
    /// <param name="documentFileId">The added/imported file id.</param>
    /// <param name="dmsClass">The class of the added document.</param>
    /// <param name="classId">Document class (1 = 'Register', 2 = 'Document', 3 = 'Vorgangsmappe', 4 = 'Special', 5 = 'Beleg')</param>
    /// <param name="domainId">Optional domain ID</param>
    /// <param name="folderId">Optional Folder ID</param>
    /// <param name="registerId">Optional Register ID</param>
    /// <param name="documentStateId">The documents state (from DMS structure)</param>
    /// <param name="userId">The users guid</param>
    /// <param name="correspondencePartnerGuid">The correspondence partner guid</param>
    /// <param name="description">Optional description for the optionally selected property template</param>
    /// <param name="propertyTemplateId">Optional property template Id</param>
    private Internal.V200.DocumentCreateV200 CreatePostDocumentModelV2(string file, DmsFeature dmsFeature, int? documentFileId, 
        DmsClass dmsClass, int classId, int? domainId, int? folderId, int? registerId, int documentStateId, string userId,
        string correspondencePartnerGuid, string description, int? propertyTemplateId = null)
    {
        // The class sent with the request is built from classId.
        Internal.ModelClass httpsWwwDatevDeClass = new(classId);
        Models.DMS.Internal.DocumentDomain? documentDomain = null;

        if (domainId.HasValue)
        {
            documentDomain = new(domainId);
        }

        DocumentStateV200? documentState = null;
        
        // The state depends on the feature: DokAb sends documentStateId as text (for example 3
        // becomes "3"), while Dms and any other feature value send no state.
        if (dmsFeature == DmsFeature.Dms)
        {
            documentState = null;
        }
        else if (dmsFeature == DmsFeature.DokAb)
        {
            documentState = new(documentStateId.ToString());
        }

        // Guid.Parse throws FormatException for a malformed userId. correspondencePartnerGuid, by
        // contrast, is passed on as a string without parsing.
        Models.DMS.Internal.User user = new(Guid.Parse(userId));

        List<StructureItemV200> structureItemDocumentPosts = new();

        IFileInfoWrapper fileInfoWrapper = _fileInfoWrapper.Construct(file);

        DateTime creationTime = fileInfoWrapper.CreationTime;
        DateTime lastWriteTime = fileInfoWrapper.LastWriteTime;

        // A single structure item naming the file by its name only, with the file's timestamps and
        // the uploaded file id.
        StructureItemV200 structureItemDocumentPost = new(Path.GetFileName(file), 1, creationTime, lastWriteTime, 1, 0, null, documentFileId, null);
        structureItemDocumentPosts.Add(structureItemDocumentPost);

        // A template is attached only when propertyTemplateId is given, and it reuses description
        // as its own description; the same text is also the document description.
        Internal.DocumentPropertyTemplates? documentPropertyTemplate = null;
        if (propertyTemplateId is not null)
        {
            documentPropertyTemplate = new(description, propertyTemplateId);
        }

        // Class, partner, description, domain, state, user and structure items go through the
        // constructor; the optional parts are set afterwards.
        DocumentCreateV200 documentCreate = new DocumentCreateV200(httpsWwwDatevDeClass, correspondencePartnerGuid, description, documentDomain,
            documentState, user, structureItemDocumentPosts);

        if (documentPropertyTemplate is not null)
        {
            documentCreate.PropertyTemplate = documentPropertyTemplate;
        }

        // Folder and register are set only when ids exist, so they stay unset in the request
        // otherwise.
        if (folderId.HasValue)
        {
            documentCreate.Folder = new(folderId);
        }

        if (registerId.HasValue)
        {
            documentCreate.Register = new(registerId);
        }

        return documentCreate;
    }

    #endregion

    #region SCIM REST API (Users & Groups)

    public async Task<List<ScimDatevUser>?> ScimGetUsersAsync()
    {
        _log.Verbose("ScimGetUsersAsync()");

        List<ScimDatevUser> datevUsers = new();

        try
        {
            // Requires Settings to have been assigned so that the identity client exists.
            IDatevApiResponse datevApiResponse = await _identityAndAccessManagement.GetUsersAsync();

            if (datevApiResponse.ResponseForStatus is GetUsersResponse200 getUsersResponse)
            {
                foreach (Models.SCIM.Internal.ScimDatevUser scimDatevUser in getUsersResponse.DatevUsers)
                {
                    // Name is dereferenced for the given and family names, so a user without a
                    // Name throws; the users mapped before it are returned, with LastException
                    // set.
                    ScimDatevUser value = new(scimDatevUser.Id, scimDatevUser.DisplayName, scimDatevUser.Name.GivenName, scimDatevUser.Name.FamilyName);
                    datevUsers.Add(value);
                }
            }
            else
            {
                // Exceptions from this method are logged and stored in LastException.
                _log.Error("SCIM GetUsers() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return datevUsers;
    }

    public async Task<ScimDatevUser?> ScimGetUsersMeAsync()
    {
        _log.Verbose("ScimGetUsersMeAsync()");

        // Also returned unchanged when an exception is caught; in that case LastException, not
        // LastError, holds the cause.
        ScimDatevUser datevUser = new();

        try
        {
            IDatevApiResponse datevApiResponse = await _identityAndAccessManagement.GetUsersMeAsync();

            if (datevApiResponse.ResponseForStatus is GetUsersMeResponse200 getUsersMeResponse)
            {
                // A success body whose user lacks Name throws here, and the empty user is returned
                // instead.
                datevUser = new (
                    id: getUsersMeResponse.DatevUser.Id,
                    displayName: getUsersMeResponse.DatevUser.DisplayName,
                    givenName: getUsersMeResponse.DatevUser.Name.GivenName,
                    familyName: getUsersMeResponse.DatevUser.Name.FamilyName
                );
            }
            else
            {
                // A failed call returns an empty user and records the error in LastError.
                _log.Error("SCIM GetUsersMe() failed");
                _log.Error(datevApiResponse.ToString());
                LastError = CreateErrorMessageFromApiResponse(datevApiResponse);
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return datevUser;
    }

    public async Task<List<DatevGroup>?> ScimGetGroupsAsync()
    {
        _log.Verbose("ScimGetGroupsAsync()");

        List<DatevGroup> datevGroups = new();

        try
        {
            // Groups map only id and display name.
            IDatevApiResponse datevApiResponse = await _identityAndAccessManagement.GetGroupsAsync();

            if (datevApiResponse.ResponseForStatus is GetGroupsResponse200 getGroupsResponse)
            {
                foreach (Models.SCIM.Internal.ScimDatevGroup scimDatevGroup in getGroupsResponse.DatevGroups)
                {
                    DatevGroup value = new(scimDatevGroup.Id, scimDatevGroup.DisplayName);
                    datevGroups.Add(value);
                }
            }
            else
            {
                _log.Error("SCIM GetGroups() failed");
                _log.Error(datevApiResponse.ToString());
                // Failure text is the response's ToString, not the built message used by the two
                // user methods.
                LastError = datevApiResponse.ToString();
            }
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        return datevGroups;
    }

    #endregion

    #region DMS Structure

    /// <summary>
    /// The four parts are fetched in sequence, and each sub-call handles its own errors, so a
    /// failed part leaves an empty list while the others are still filled. Only the LastError of
    /// the last failing part survives.
    /// </summary>
    public async Task<DmsStructure> DmsGetStructureAsync()
    {
        _log.Verbose("DmsGetStructureAsync()");

        DmsStructure dmsStructure = new();

        // The outer catch only sees exceptions the sub-calls let through, such as those from the
        // converters. It then returns the structure with whichever parts were already filled.
        try
        {
            List<Models.DMS.Public.V200.Domain>? datevV2domains = await DmsGetDomainsV2Async();
            // The v2.0.0 domains are converted into the structure's own types by
            // DmsModelConverter. A failed load arrives here as an empty list, because
            // DmsGetDomainsV2Async always returns its list.
            dmsStructure.DmsDomains = DmsModelConverter.Convert(datevV2domains);

            // Clients come from the client master data API rather than the document management
            // API.
            dmsStructure.DmsClients = await ClientMasterDataGetClientsAsync();

            List<ScimDatevUser> datevUsers = await ScimGetUsersAsync();
            dmsStructure.DatevUsers = datevUsers;

            // Loaded last, so its LastError overwrites any error left by the earlier parts.
            List<Models.DMS.Public.V200.PropertyTemplate> propertyTemplates = await DmsGetPropertyTemplatesAsync();
            dmsStructure.PropertyTemplates = DmsModelConverter.Convert(propertyTemplates);
        }
        catch (Exception ex)
        {
            _log.Exception(ex);
            LastException = ex;
        }

        // Never null; a part that failed keeps whatever value the sub-call returned for it.
        return dmsStructure;
    }

    #endregion
}
