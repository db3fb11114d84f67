/*
 * Wraps several DATEV online APIs behind one facade: accounting clients and documents, user info,
 * my-tax, personnel and master clients. It maps their internal responses into the library's own
 * public models. Each public method waits on a shared call limiter, calls one API request object
 * built in InitApiRequests, and translates the typed payload found in ResponseForStatus. Payloads
 * it does not recognise lead to empty lists, empty objects or null. Many methods also pass the
 * converted response to the static response events before mapping it. Changing DatevEndPointMode
 * rebuilds the request base and every API request object, so the setter and the initialisation
 * helpers must stay in step.
 */
using Evdanor.Datev.OnlineAPIs.Components;
using Evdanor.Datev.OnlineAPIs.Interfaces.Public;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V1;
using Evdanor.Datev.OnlineAPIs.Models;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingClients.V2;
using Evdanor.Datev.OnlineAPIs.Models.Public.Response;
using Evdanor.Datev.OnlineAPIs.Interfaces.Internal;
using Evdanor.Datev.OnlineAPIs.Models.Exceptions;
using Evdanor.Helper.Helpers;
using Evdanor.Logging.Interfaces;
using Evdanor.Datev.OnlineAPIs.ApiRequests;
using Evdanor.Models.Datev;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Models.Enums;
using Evdanor.Models.Models.Progress;
using Evdanor.Models.Datev.DatevUo;
using Evdanor.Datev.OnlineAPIs.Models.AccountingDocuments;
using Evdanor.Datev.OnlineAPIs.Models.Public.Uo;
using Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments;
using Evdanor.Datev.OnlineAPIs.Models.Response.MyTax;
using Evdanor.Datev.OnlineAPIs.Models.Public.MyTax;
using Evdanor.Datev.OnlineAPIs.Models.MyTax;
using Evdanor.Models.Datev.DatevMyTaxes;
using Evdanor.Datev.OnlineAPIs.Models.Response.MasterDataMasterClients;
using Evdanor.Datev.OnlineAPIs.Models.MasterDataMasterClients;
using Evdanor.Datev.OnlineAPIs.Models.Public.MasterDataMasterClients;
using Evdanor.Models.Enums.Api;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Public;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome;
using System.Diagnostics;
using Evdanor.Datev.OnlineAPIs.Models.MyTaxConnectIncome.Internal;
using RestSharp;
using Evdanor.Datev.OnlineAPIs.Models.Personnel;
using Evdanor.Datev.OnlineAPIs.Components.Extensions;
using IDatevApiResponse = Evdanor.Datev.OnlineAPIs.Interfaces.Public.IDatevApiResponse;
using ApiResponse400 = Evdanor.Datev.OnlineAPIs.Models.Response.AccountingDocuments.ApiResponse400;


namespace Evdanor.Datev.OnlineAPIs
{
    /// <summary>
    /// One instance owns one set of request objects that share a logger, REST helper, request base
    /// and app credentials. State set on those objects stays set for later calls on the same
    /// instance, such as the user-info URL set by the user-info methods.
    /// </summary>
    public class DatevOnlineApis : IDatevOnlineApis
    {
        #region Type Bodies

        /// <summary>
        /// Required by every constructor. Every helper and request object created below receives
        /// this same logger.
        /// </summary>
        private readonly ILogger _log;
        /// <summary>
        /// Created in InitDependencies and used only to derive stable document type IDs in
        /// GetDocumentTypesAsync.
        /// </summary>
        private IHashHelper _hashHelper;
        /// <summary>
        /// Either injected or created in InitDependencies. The same instance is passed to the
        /// request base and to every API request object.
        /// </summary>
        private IRestSharpHelper _restSharpHelper;
        /// <summary>
        /// Awaited before outgoing requests. Its Init method is called during construction whether
        /// it was injected or created here.
        /// </summary>
        private IApiCallLimiter _apiCallLimiter;
        /// <summary>
        /// Built with the endpoint mode current at that moment, and replaced whenever
        /// DatevEndPointMode is set.
        /// </summary>
        private IApiRequestBase _apiRequestBase;
        /// <summary>
        /// Filled from DatevCredentialsApp by one constructor, otherwise created by
        /// InitDependencies. Shared with the request base and with the accounting and personnel
        /// request objects.
        /// </summary>
        private IDatevApiAppCredentials _datevApiAppCredentials;
        private IAccountingClients _accountingClients;
        private IAccountingDocuments _accountingDocuments;
        private IGeneralUserinfo _generalUserinfo;
        /// <summary>
        /// Backs the obsolete my-tax wrappers and also GetMyTaxYearsAndCategoriesAsync and
        /// PostDatevMyTaxDocumentsAsync. Unlike most request objects, it is built without the
        /// request base.
        /// </summary>
        [Obsolete]
        private IMyTaxDocuments _myTaxDocuments;
        /// <summary>
        /// Serves the my-tax connect income tax calls, including the paged client fetch in
        /// GetDatevMeineSteuernStructureAsync.
        /// </summary>
        private IMyTaxIncomeTaxDocuments _myTaxIncomeTaxDocuments;
        private IPersonnel _personnelDocuments;
        private IMasterDataMasterClientsV300 _masterDataMasterClients;
        /// <summary>
        /// Supplies an access token. The methods that take it await it inside each request's
        /// argument list, so a caller can hand out a refreshed token during long multi-request
        /// runs.
        /// </summary>
        public delegate Task<string> GetAccessTokenAsync();

        #endregion
        #region Constructors

        /// <summary>
        /// Only the logger is required, and every other dependency gets a default in
        /// InitDependencies. A null logger raises a plain Exception, not an ArgumentNullException.
        /// </summary>
        public DatevOnlineApis(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            Init();
        }

        /// <summary>
        /// Uses the given REST helper instead of a default one. A null value for either argument
        /// throws before Init runs.
        /// </summary>
        public DatevOnlineApis(ILogger logger, IRestSharpHelper restSharpHelper)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!"); ;
            Init();
        }

        /// <summary>
        /// The credentials object is created and filled before Init, so InitDependencies finds it
        /// non-null and keeps it instead of creating an empty one.
        /// </summary>
        public DatevOnlineApis(ILogger logger,
            IRestSharpHelper restSharpHelper,
            Evdanor.Models.Datev.DatevCredentialsApp datevCredentialsApp)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
            _datevApiAppCredentials = new DatevApiAppCredentials(_log);
            _datevApiAppCredentials.SetDatevApiAppCredentials(datevCredentialsApp);
            Init();
        }

        /// <summary>
        /// An injected call limiter is kept, but InitDependencies still calls its Init method.
        /// </summary>
        public DatevOnlineApis(ILogger logger,
            IRestSharpHelper restSharpHelper,
            IApiCallLimiter apiCallLimiter)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
            _restSharpHelper = restSharpHelper ?? throw new Exception("IRestSharpHelper not initialized!");
            _apiCallLimiter = apiCallLimiter ?? throw new Exception("IApiCallLimiter not initialized!"); ;
            Init();
        }

        #endregion
        #region Initialization

        /// <summary>
        /// Order matters: InitApiRequests passes the dependency fields into the request objects, so
        /// InitDependencies must set them first.
        /// </summary>
        private void Init()
        {
            InitDependencies();
            InitApiRequests();
        }

        /// <summary>
        /// Fills only fields that are still null, which keeps whatever a constructor injected. No
        /// constructor sets _datevEndpointMode, so the first request base gets the enum's default
        /// value.
        /// </summary>
        private void InitDependencies()
        {
            if (_hashHelper == null)
            {
                _hashHelper = new HashHelper(_log);
            };

            if (_restSharpHelper == null)
            {
                _restSharpHelper = new RestSharpHelper(_log);
            };
            if (_apiCallLimiter == null)
            {
                _apiCallLimiter = new ApiCallLimiter(_log);
            }
            // Runs for injected and newly created limiters alike, so an injected limiter is
            // initialised again by every new instance.
            _apiCallLimiter.Init();

            if (_datevApiAppCredentials == null)
            {
                _datevApiAppCredentials = new DatevApiAppCredentials(_log);
            };

            // Created last because it needs the REST helper and the credentials prepared above.
            if (_apiRequestBase is null)
            {
                _apiRequestBase = new ApiRequestBase(
                    _log,
                    _restSharpHelper,
                    _datevApiAppCredentials,
                    _datevEndpointMode);
            };
        }

        /// <summary>
        /// Always creates new request objects and drops the previous ones. The DatevEndPointMode
        /// setter calls this again so the objects pick up the rebuilt request base. Personnel also
        /// receives the endpoint mode directly. The my-tax documents object gets neither the
        /// request base nor the mode.
        /// </summary>
        private void InitApiRequests()
        {
            _accountingClients = new AccountingClientsV200(
                _log,
                _restSharpHelper,
                _apiRequestBase,
                _datevApiAppCredentials);

            _accountingDocuments = new AccountingDocumentsV200(
                _log,
                _restSharpHelper,
                _apiRequestBase,
                _datevApiAppCredentials);

            _generalUserinfo = new GeneralUserinfoV200(
                _log,
                _restSharpHelper,
                _apiRequestBase);

            _myTaxDocuments = new MyTaxDocumentsV110(
                _log,
                _restSharpHelper);

            _myTaxIncomeTaxDocuments = new MyTaxIncomeTaxDocumentsV100(
                _log,
                _restSharpHelper,
                _apiRequestBase);

            _personnelDocuments = new PersonnelV100(
                _log,
                _restSharpHelper,
                _apiRequestBase,
                _datevApiAppCredentials,
                DatevEndPointMode);

            _masterDataMasterClients = new MasterDataMasterClientsV300(
                _log,
                _restSharpHelper,
                _apiRequestBase);
        }

        #endregion
        #region Public Properties

        /// <summary>
        /// Static, so subscribers receive responses from every instance. The sender argument is the
        /// DatevOnlineApis type, not the instance that made the call.
        /// </summary>
        public static event EventHandler<IDatevApiResponse>? DatevResponseReceived;
        /// <summary>
        /// Shares its name with the IApiResponse overload below. The compiler picks between them by
        /// the compile-time type of the argument.
        /// </summary>
        private static void OnResponseReceived(IDatevApiResponse e)
        {
            DatevResponseReceived?.Invoke(typeof(DatevOnlineApis), e);
        }

        /// <summary>
        /// Second static event, for responses typed as IApiResponse. It uses the same sender
        /// convention as DatevResponseReceived.
        /// </summary>
        public static event EventHandler<IApiResponse>? ResponseReceived;
        private static void OnResponseReceived(IApiResponse e)
        {
            ResponseReceived?.Invoke(typeof(DatevOnlineApis), e);
        }

        /// <summary>
        /// Checked between requests by the structure builders and PopulateDocumentTypesAsync. It is
        /// not handed to the API calls, so a running request finishes anyway, and cancelling
        /// returns partial results instead of throwing.
        /// </summary>
        public CancellationToken CancellationToken { get; set; } = CancellationToken.None;

        /// <summary>
        /// Holds the enum's default until the property setter runs.
        /// </summary>
        private DatevEndPointMode _datevEndpointMode;

        /// <summary>
        /// Setting a mode rebuilds the request base and all request objects, so set it before
        /// issuing calls. The getter only returns the field.
        /// </summary>
        public DatevEndPointMode DatevEndPointMode
        {
            get { return _datevEndpointMode; }
            set
            {
                _datevEndpointMode = value;
                _apiRequestBase = new ApiRequestBase(
                    _log,
                    _restSharpHelper,
                    _datevApiAppCredentials,
                    _datevEndpointMode);
                // Must run after the new request base is assigned, because InitApiRequests hands
                // _apiRequestBase to the request objects.
                InitApiRequests();
            }
        }

        #endregion
        #region Methods
        #region Private Methods

        /// <summary>
        /// Returns six consecutive years around the current one: for current year Y, the list is
        /// Y-4 through Y+1, in ascending order. It is used when GetMyTaxYearsAndCategoriesAsync
        /// receives no years.
        /// </summary>
        private List<int> GetDefaultYears()
        {
            return new List<int>{
                    DateTime.Now.Year - 4,
                    DateTime.Now.Year - 3,
                    DateTime.Now.Year - 2,
                    DateTime.Now.Year - 1,
                    DateTime.Now.Year,
                    DateTime.Now.Year + 1,
                };
        }

        /// <summary>
        /// Convert internal DATEV API response to public API response
        /// </summary>
        private IDatevApiResponse ConvertToPublicResponse(Interfaces.Internal.IDatevApiResponse apiResponse)
        {
            // Copies the status fields one to one and casts StatusCode to int for the public
            // model. ResponseForStatus is not copied, so the typed payload does not reach callers
            // of the methods that use this helper.
            return new Models.Public.Response.DatevApiResponse
            {
                Content = apiResponse.Content,
                ErrorMessage = apiResponse.ErrorMessage,
                IsSuccessful = apiResponse.IsSuccessful,
                Message = apiResponse.Message,
                RequestUri = apiResponse.RequestUri,
                Status = apiResponse.Status,
                StatusCode = (int)apiResponse.StatusCode
            };
        }

        #endregion
        #region Public Methods for DatevApiClient

        /// <summary>
        /// Makes a single request with the request object's default paging. Only a successful
        /// response carrying GetClientsV2Response yields clients; any other outcome returns an
        /// empty list. Services are not mapped here (see GetClientsWithServicesAsync).
        /// </summary>
        public async Task<List<DatevUoClient>> GetClientsAsync(string accessToken)
        {
            _log.Info($@"GetUserInfoAsync()");

            List<DatevUoClient> clients = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _accountingClients.GetClientsAsync(accessToken);
            // The event fires for failed responses too, because it runs before IsSuccessful is
            // checked.
            OnResponseReceived(response.ConvertToPublicResponse());

            if (response.IsSuccessful)
            {
                if (response.ResponseForStatus is GetClientsV2Response gcr)
                {
                    foreach (var client in gcr.ApiClients)
                    {
                        // Client and consultant numbers are stored as strings in the public model.
                        DatevUoClient newClient = new()
                        {
                            Id = client.Id,
                            Name = client.Name,
                            ClientNumber = client.ClientNumber.ToString(),
                            ConsultantNumber = client.ConsultantNumber.ToString()
                        };
                        clients.Add(newClient);
                    }
                }
            }
            return clients;
        }

        /// <summary>
        /// Return all clients including their services and scopes.
        /// Use this when the caller needs to know which services a client has
        /// (e.g. pipeline deciding whether to upload to Datev Dokumente or Datev Unternehmen online)
        /// </summary>
        public async Task<List<DatevUoClient>> GetClientsWithServicesAsync(string accessToken)
        {
            _log.Info($@"GetClientsWithServicesAsync()");

            // Collects clients page by page with their services. On a failed request it keeps what
            // earlier pages returned.
            List<DatevUoClient> clients = new();

            // accounting/clients caps at 100 per page. We still walk through using
            // X-Total-Count so accounts with 100+ clients are complete and the real
            // processed total is visible in the logs.
            int skip = 0;
            // Stays null until a response reports a total. While it is null the loop condition
            // never ends paging, so the short-page and empty-page breaks below must end it.
            int? totalItems = null;

            // Trace for 250 clients with a total of 250. Skip 0 returns 100, so skip becomes 100
            // and the condition 100 < 250 holds. Skip 100 returns 100, so skip becomes 200. Skip
            // 200 returns 50, skip becomes 250, and the short page breaks. With exactly 200
            // clients, the second full page leaves skip at 200 and the condition 200 < 200 ends
            // the loop.
            do
            {
                await _apiCallLimiter.AwaitApiCallLimiter();
                // The arguments are no filter, page size 100 and the running offset. Skip later
                // advances by the number of clients actually returned, not by a fixed 100.
                var response = await _accountingClients.GetClientsAsync(accessToken, null, 100, skip);
                OnResponseReceived(response.ConvertToPublicResponse());

                // Only the first page's raw body is logged, at Info level.
                if (skip == 0)
                {
                    _log.Info($@"accounting-clients RAW JSON (page 1):\n{response.Content}");
                }

                // Takes the total from the first response that carries one and ignores any later
                // values.
                if (totalItems == null && response.TotalItems != null)
                {
                    totalItems = (int)response.TotalItems;
                    _log.Info($@"accounting-clients Total-Items: {totalItems}");
                }

                // A failed or differently typed response skips this block, reaches the warning
                // below and stops paging. Clients from earlier pages are still returned.
                if (response.IsSuccessful && response.ResponseForStatus is GetClientsV2Response gcr)
                {
                    // An empty page ends paging even if the reported total claims more clients.
                    if (gcr.ApiClients == null || gcr.ApiClients.Count == 0)
                    {
                        break;
                    }

                    foreach (var client in gcr.ApiClients)
                    {
                        DatevUoClient newClient = new()
                        {
                            Id = client.Id,
                            Name = client.Name,
                            ClientNumber = client.ClientNumber.ToString(),
                            ConsultantNumber = client.ConsultantNumber.ToString()
                        };

                        // Map DATEV v2 "services" (e.g. unternehmenonline, dokumente) into
                        // our own typed service list. All service keys are logged so new
                        // services (e.g. Zahlungsmanager) show up without code changes.
                        if (client.Services != null)
                        {
                            // Null scopes become an empty list, so callers can enumerate scopes
                            // without a null check. Add is called on newClient.Services, which
                            // this method does not create itself.
                            foreach (var service in client.Services)
                            {
                                newClient.Services.Add(new DatevClientService
                                {
                                    Name = service.Name,
                                    Scopes = service.Scopes ?? new List<string>()
                                });
                            }
                        }

                        _log.Info($@"Client {client.Id} ({client.Name}): Services = {string.Join(" | ", newClient.Services)}");
                        clients.Add(newClient);
                    }

                    // Advances by the actual page size, so the next request starts right after the
                    // last client received.
                    skip += gcr.ApiClients.Count;

                    // Keep paging only while a 100-page came back full and X-Total-Count
                    // does not show that all clients have been seen.
                    if (gcr.ApiClients.Count >= 100) { continue; }
                    break;
                }

                // Reached only when the response failed or carried an unexpected payload type.
                _log.Warn($@"accounting-clients request failed at skip={skip}: {response.StatusCode}");
                break;

            } while (totalItems == null || skip < (int)totalItems);

            _log.Info($@"GetClientsWithServicesAsync() - fetched {clients.Count} clients (Total-Items: {totalItems})");

            return clients;
        }

        /// <summary>
        /// Fetch the document types (Buchungsarten) available for a single client.
        /// </summary>
        public async Task<List<DatevUoDocumentType>> GetDocumentTypesAsync(
            string accessToken,
            string clientId,
            IProgress<ProgressModel>? progress = null)
        {
            // IsSuccessful is not checked. Any response whose payload is not
            // GetDocumentTypesResponse yields an empty list, and no response event is raised here.
            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _accountingDocuments.GetClientDocumentTypesAsync(accessToken, clientId);

            List<DatevUoDocumentType> datevUoDocumentTypes = new();
            if (response.ResponseForStatus is GetDocumentTypesResponse dtr)
            {
                foreach (var documentType in dtr.DocumentTypes)
                {
                    // The Id is the MD5 of clientId, an underscore and the type name. The same
                    // type name under two clients therefore gets two different IDs, while repeated
                    // fetches for one client give the same ID.
                    DatevUoDocumentType docType = new()
                    {
                        Id = _hashHelper.Md5(clientId + "_" + documentType.Name),
                        Name = documentType.Name,
                        Category = documentType.Category,
                        DebitCreditIdentifier = documentType.DebitCreditIdentifier
                    };
                    datevUoDocumentTypes.Add(docType);
                }
            }

            return datevUoDocumentTypes;
        }

        #endregion
        #region Public Methods for GeneralUserinfo

        /// <summary>
        /// Stores the endpoint on the shared user-info object before calling, so it stays set for
        /// later calls on this instance. The public Name is filled from the e-mail address, not
        /// from a name field.
        /// </summary>
        public async Task<DatevUserInfo> GetUserInfoAsync(string accessToken, string userInfoEndpoint)
        {
            _log.Info($@"GetUserInfoAsync()");
            _generalUserinfo.UserinfoBaseUrl = userInfoEndpoint;

            await _apiCallLimiter.AwaitApiCallLimiter();
            var userInfoFromWebApi = await _generalUserinfo.GetUserInfoAsync(accessToken);

            DatevUserInfo userInfo = new()
            {
                Name = userInfoFromWebApi.Email,
                GivenName = userInfoFromWebApi.GivenName,
                FamilyName = userInfoFromWebApi.FamilyName,
                Email = userInfoFromWebApi.Email,
                EmailVerified = userInfoFromWebApi.EmailVerified,
                Sub = userInfoFromWebApi.Sub
            };
            return userInfo;
        }

        /// <summary>
        /// Uses the same endpoint handling and field mapping as GetUserInfoAsync, but goes through
        /// PostUserInfoAsync. The braces after the call only form a scope block.
        /// </summary>
        public async Task<DatevUserInfo> PostUserInfoAsync(string accessToken, string userInfoEndpoint)
        {
            _log.Info($@"PostUserInfoAsync()");
            _generalUserinfo.UserinfoBaseUrl = userInfoEndpoint;

            await _apiCallLimiter.AwaitApiCallLimiter();
            DatevUserInfo userInfo = new();
            var userInfoFromWebApi = await _generalUserinfo.PostUserInfoAsync(accessToken);
            {
                userInfo.Name = userInfoFromWebApi.Email;
                userInfo.GivenName = userInfoFromWebApi.GivenName;
                userInfo.FamilyName = userInfoFromWebApi.FamilyName;
                userInfo.Email = userInfoFromWebApi.Email;
                userInfo.EmailVerified = userInfoFromWebApi.EmailVerified;
                userInfo.Sub = userInfoFromWebApi.Sub;
            }
            return userInfo;
        }

        #endregion
        #region Public Methods for AccountingDocuments

        /// <summary>
        /// Builds the consultant → client → document type tree with one client list request plus
        /// one document type request per client. A missing payload gives an empty structure, an
        /// empty client list throws DatevEmptyClientsListException, and cancellation gives a
        /// partial tree.
        /// </summary>
        public async Task<DatevUoStructure> GetDatevUoStructureAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevUoStructureAsync()");

            Stopwatch sw = new Stopwatch();
            sw.Start();

            DatevUoStructure datevUoStructure = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            // The token delegate is awaited inside the argument list, immediately before this
            // request.
            var response = await _accountingDocuments.GetClientsAsync(
                await getAccessTokenAsync.Invoke());
            OnResponseReceived(response.ConvertToPublicResponse());

            // A null payload returns the empty structure. IsSuccessful is not consulted on this
            // path.
            if (response.ResponseForStatus == null)
            {
                return datevUoStructure;
            }

            if (response.ResponseForStatus is GetClientsResponse getClientsResponse)
            {
                var apiClients = getClientsResponse.ApiClients;

                // Missing and empty lists are treated alike and abort with an exception rather
                // than returning an empty structure.
                if (apiClients == null || apiClients.Count == 0)
                {
                    throw new DatevEmptyClientsListException($@"DATEV Unternehmen online clients list is empty");
                }

                // consultant
                List<long> consultants = apiClients.Select(c => c.ConsultantNumber).Distinct().ToList();

                // Distinct keeps first-seen order, so consultants appear in the order their first
                // client appears in the response. All consultants are added before any client
                // request is made.
                foreach (var consultantNumber in consultants)
                {
                    DatevUoConsultant consultant = new()
                    {
                        ConsultantNumber = consultantNumber.ToString()
                    };
                    datevUoStructure.DatevUoConsultants.Add(consultant);
                }

                _log.Verbose($@"Consultants: {datevUoStructure.DatevUoConsultants.Count}", VerbosityLevel.Debug);
                _log.Verbose($"total Clients: {apiClients.Count}", VerbosityLevel.Debug);

                // processedConsultants starts at 1 so the log reads "1 / n". processedClients
                // counts across all consultants, so the percentage covers the whole client list.
                int processedConsultants = 1;
                int processedClients = 0;

                // Clients are matched by the string form of their consultant number, which is the
                // same form stored on the consultant above.
                foreach (var consultant in datevUoStructure.DatevUoConsultants)
                {
                    // client
                    var clientsInConsultant = apiClients
                        .Where(d => d.ConsultantNumber.ToString() == consultant.ConsultantNumber)
                        .ToList();


                    // Checked once per consultant before any of its requests. After a break,
                    // consultants already filled keep their clients, and later consultants stay in
                    // the tree with no clients.
                    if (CancellationToken.IsCancellationRequested)
                    {
                        _log.Warn("cancellation requested while fetching DATEV Uo consultants");
                        break;
                    }

                    foreach (var apiClient in clientsInConsultant)
                    {
                        // Leaves only the inner loop. The check in the outer loop then stops
                        // processing at the next consultant.
                        if (CancellationToken.IsCancellationRequested)
                        {
                            _log.Warn("cancellation requested while fetching DATEV Uo client document types");
                            break;
                        }

                        // document types
                        await _apiCallLimiter.AwaitApiCallLimiter();
                        // GetDocumentTypesAsync awaits the limiter itself as well, so each client
                        // passes the limiter twice on this path.
                        var documentTypesResponse = await GetDocumentTypesAsync(
                            await getAccessTokenAsync.Invoke(),
                            apiClient.Id);

                        // Counted after the request returns. A client whose document type request
                        // fails is still added, with the empty list GetDocumentTypesAsync returns
                        // in that case.
                        processedClients++;

                        DatevUoClient client = new()
                        {
                            Id = apiClient.Id,
                            Name = apiClient.Name,
                            ClientNumber = apiClient.ClientNumber.ToString(),
                            ConsultantNumber = apiClient.ConsultantNumber.ToString(),
                            DatevUoDocumentTypes = documentTypesResponse
                        };
                        consultant.DatevUoClients.Add(client);

                        // Integer division truncates: 1 of 3 clients gives 33 and 7 of 20 gives
                        // 35. The last client of an uncancelled run gives exactly 100.
                        int statusInPercent = processedClients * 100 / apiClients.Count;

                        _log.Verbose(
                            $"STATUS : {processedClients} / {apiClients.Count} = {statusInPercent} %; " +
                            $"Consultant: {processedConsultants} / {datevUoStructure.DatevUoConsultants.Count}", VerbosityLevel.Trace
                            );
                        // Progress is reported after every client, not only on whole-percent
                        // changes.
                        progress?.Report(new ProgressModel(){PercentageComplete = statusInPercent});
                    }

                    processedConsultants++;
                }

                _log.Debug($@"finished processing {processedClients} clients");
            }

            sw.Stop();
            _log.Debug($@"fetch structure took {sw.Elapsed}");
            return datevUoStructure;
        }

        /// <summary>
        /// Builds only the consultant and client levels. Each client gets an empty document type
        /// list that PopulateDocumentTypesAsync can fill later, one client at a time.
        /// </summary>
        public async Task<DatevUoStructure> GetDatevUoClientsAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevUoClientsAsync()");

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // clients
            DatevUoStructure datevUoStructure = new();
            await PopulateClientsAsync(datevUoStructure, getAccessTokenAsync, progress);

            sw.Stop();
            _log.Debug($@"fetch structure took {sw.Elapsed}");
            return datevUoStructure;
        }

        /// <summary>
        /// Follows the same flow as GetDatevUoStructureAsync without per-client requests, so it
        /// makes a single API call and changes the given structure in place. A null payload leaves
        /// the structure unchanged, and an empty list throws DatevEmptyClientsListException.
        /// </summary>
        private async Task PopulateClientsAsync(
            DatevUoStructure datevUoStructure,
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress)
        {
            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _accountingDocuments.GetClientsAsync(
                await getAccessTokenAsync.Invoke());
            OnResponseReceived(response.ConvertToPublicResponse());

            if (response.ResponseForStatus == null)
            {
                return;
            }

            if (response.ResponseForStatus is GetClientsResponse getClientsResponse)
            {
                var apiClients = getClientsResponse.ApiClients;

                if (apiClients == null || apiClients.Count == 0)
                {
                    throw new DatevEmptyClientsListException($@"DATEV Unternehmen online clients list is empty");
                }

                // consultant
                List<long> consultants = apiClients.Select(c => c.ConsultantNumber).Distinct().ToList();

                foreach (var consultantNumber in consultants)
                {
                    DatevUoConsultant consultant = new()
                    {
                        ConsultantNumber = consultantNumber.ToString()
                    };
                    datevUoStructure.DatevUoConsultants.Add(consultant);
                }

                _log.Verbose($@"Consultants: {datevUoStructure.DatevUoConsultants.Count}", VerbosityLevel.Debug);
                _log.Verbose($@"total Clients: {apiClients.Count}", VerbosityLevel.Debug);

                int processedConsultants = 1;
                int processedClients = 0;

                foreach (var consultant in datevUoStructure.DatevUoConsultants)
                {
                    // client
                    var clientsInConsultant = apiClients
                        .Where(d => d.ConsultantNumber.ToString() == consultant.ConsultantNumber)
                        .ToList();

                    // Checked per consultant. Consultants after a break stay in the structure
                    // without clients.
                    if (CancellationToken.IsCancellationRequested)
                    {
                        _log.Warn("cancellation requested while fetching DATEV Uo consultants");
                        break;
                    }

                    foreach (var apiClient in clientsInConsultant)
                    {
                        if (CancellationToken.IsCancellationRequested)
                        {
                            _log.Warn("cancellation requested while fetching DATEV Uo clients");
                            break;
                        }

                        // No request happens per client here, so this count only drives the log
                        // line and the progress value.
                        processedClients++;

                        DatevUoClient client = new()
                        {
                            Id = apiClient.Id,
                            Name = apiClient.Name,
                            ClientNumber = apiClient.ClientNumber.ToString(),
                            ConsultantNumber = apiClient.ConsultantNumber.ToString(),
                            DatevUoDocumentTypes = new List<DatevUoDocumentType>()
                        };
                        consultant.DatevUoClients.Add(client);

                        // Uses the same truncating percentage as GetDatevUoStructureAsync, for
                        // example 7 of 20 gives 35.
                        int statusInPercent = processedClients * 100 / apiClients.Count;

                        _log.Verbose(
                            $"STATUS : {processedClients} / {apiClients.Count} = {statusInPercent} %; " +
                            $"Consultant: {processedConsultants} / {datevUoStructure.DatevUoConsultants.Count}", VerbosityLevel.Trace
                            );

                        progress?.Report(new ProgressModel(){PercentageComplete = statusInPercent});
                    }
                    processedConsultants++;
                }

                _log.Debug($@"finished processing {processedClients} clients");
            }

        }

        /// <summary>
        /// Fills document types for one client in a structure from GetDatevUoClientsAsync. The
        /// lookup scans all consultants and takes the first client with the given Id; an unknown Id
        /// only logs a warning and returns. The client's existing list is replaced, not merged.
        /// </summary>
        public async Task PopulateDocumentTypesAsync(
            DatevUoStructure datevUoStructure,
            string clientId,
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"PopulateDocumentTypesAsync() for client {clientId}");

            var client = datevUoStructure.DatevUoConsultants
                .SelectMany(c => c.DatevUoClients)
                .FirstOrDefault(c => c.Id == clientId);

            if (client == null)
            {
                _log.Warn($@"Client with ID {clientId} not found in structure");
                return;
            }

            // Cancellation is checked once, before the single request.
            if (CancellationToken.IsCancellationRequested)
            {
                _log.Warn("cancellation requested while fetching DATEV Uo client document types");
                return;
            }

            // As in GetDatevUoStructureAsync, the limiter is awaited here and again inside
            // GetDocumentTypesAsync.
            await _apiCallLimiter.AwaitApiCallLimiter();
            var documentTypesResponse = await GetDocumentTypesAsync(
                await getAccessTokenAsync.Invoke(),
                client.Id);

            // Assigned even when the fetch failed, so an earlier list is then overwritten by an
            // empty one.
            client.DatevUoDocumentTypes = documentTypesResponse;

            _log.Verbose($@"Document Types fetched for client {client.Name} ({client.Id})", VerbosityLevel.Debug);

            // Reports 100 once at the end, since the work is a single step.
            progress?.Report(new ProgressModel(){PercentageComplete = 100});

            _log.Debug($@"finished processing document types for client {client.Name}");
        }

        /// <summary>
        /// Uploads one file and maps the result. A created document becomes the public
        /// AccountingDocumentsPostDocumentResponse, and a 400 payload becomes an
        /// AccountingDocumentsErrorResponse. Any other payload keeps whatever ResponseForStatus the
        /// conversion set.
        /// </summary>
        public async Task<IDatevApiResponse> PostDatevUoDocumentAsync(
            string accessToken,
            string clientId,
            string file,
            Evdanor.Datev.OnlineAPIs.Models.Public.Uo.DocumentMetaData documentMetaData)
        {
            _log.Info($@"PostDatevUoDocumentAsync()");
            // A null metadata argument gives a metadata object with every field null instead of
            // throwing.
            DatevApiDocumentMetaData datevApiDocumentMetadata = new()
            {
                Category = documentMetaData?.Category,
                DocumentType = documentMetaData?.DocumentType,
                Folder = documentMetaData?.Folder,
                Note = documentMetaData?.Note,
                Register = documentMetaData?.Register
            };

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _accountingDocuments.PostClientDocumentsAsync(
                accessToken,
                clientId,
                file,
                datevApiDocumentMetadata);

            // Converted first so status, message and URI carry over. ResponseForStatus is then
            // overwritten with a public model where one applies.
            var publicResponse = response.ConvertToPublicResponse();

            if (response.ResponseForStatus is Models.Response.AccountingDocuments.AccountingDocumentsPostDocumentResponse adpdr)
            {
                Models.Public.Response.AccountingDocumentsPostDocumentResponse post = new()
                {
                    Id = adpdr.DocumentResponse.Id,
                    Files = new List<AccountingDocumentsFile>(),
                    DocumentType = adpdr.DocumentResponse.DocumentType,
                    Note = adpdr.DocumentResponse.Note,
                };

                // Each file entry is copied field by field into a public AccountingDocumentsFile,
                // so callers receive only public types.
                foreach (var file1 in adpdr.DocumentResponse.Files)
                {
                    post.Files.Add(new AccountingDocumentsFile()
                    {
                        Id = file1.Id,
                        Name = file1.Name,
                        Size = file1.Size,
                        MediaType = file1.MediaType,
                        UploadDate = file1.UploadDate,
                    });
                }

                publicResponse.ResponseForStatus = post;
            }
            else if (response.ResponseForStatus is ApiResponse400 ar4)
            {
                AccountingDocumentsErrorResponse error = new();
                // Each error entry keeps its request id, error code, description and URI.
                foreach (var ar in ar4.Errors)
                {
                    error.Errors.Add(new AccountingDocumentsError()
                    {
                        RequestId = ar.RequestId,
                        Error = ar.Error,
                        ErrorDescription = ar.ErrorDescription,
                        ErrorUri = ar.ErrorUri
                    });
                }
                publicResponse.ResponseForStatus = error;
            }

            return publicResponse;

        }

        /// <summary>
        /// Sends several files as one stapled document through PutClientDocumentsStapledAsync. Null
        /// metadata handling and result mapping match PostDatevUoDocumentAsync.
        /// </summary>
        public async Task<IDatevApiResponse> PostDatevUoDocumentStapledAsync(
            string accessToken,
            string clientId,
            List<string> files,
            Evdanor.Datev.OnlineAPIs.Models.Public.Uo.DocumentMetaData documentMetaData)
        {
            _log.Info($@"PostDatevUoDocumentAsync()");
            DatevApiDocumentMetaData datevApiDocumentMetadata = new()
            {
                Category = documentMetaData?.Category,
                DocumentType = documentMetaData?.DocumentType,
                Folder = documentMetaData?.Folder,
                Note = documentMetaData?.Note,
                Register = documentMetaData?.Register
            };

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _accountingDocuments.PutClientDocumentsStapledAsync(
                accessToken,
                clientId,
                files,
                datevApiDocumentMetadata);

            // Converted before mapping, so status fields survive when the payload type matches
            // neither branch.
            var publicResponse = response.ConvertToPublicResponse();

            if (response.ResponseForStatus is Models.Response.AccountingDocuments.AccountingDocumentsPostDocumentResponse adpdr)
            {
                Models.Public.Response.AccountingDocumentsPostDocumentResponse post = new()
                {
                    Id = adpdr.DocumentResponse.Id,
                    Files = new List<AccountingDocumentsFile>(),
                    DocumentType = adpdr.DocumentResponse.DocumentType,
                    Note = adpdr.DocumentResponse.Note,
                };

                foreach (var file1 in adpdr.DocumentResponse.Files)
                {
                    post.Files.Add(new AccountingDocumentsFile()
                    {
                        Id = file1.Id,
                        Name = file1.Name,
                        Size = file1.Size,
                        MediaType = file1.MediaType,
                        UploadDate = file1.UploadDate,
                    });
                }

                publicResponse.ResponseForStatus = post;
            }
            else if (response.ResponseForStatus is ApiResponse400 ar4)
            {
                AccountingDocumentsErrorResponse error = new();
                foreach (var ar in ar4.Errors)
                {
                    error.Errors.Add(new AccountingDocumentsError()
                    {
                        RequestId = ar.RequestId,
                        Error = ar.Error,
                        ErrorDescription = ar.ErrorDescription,
                        ErrorUri = ar.ErrorUri
                    });
                }
                publicResponse.ResponseForStatus = error;
            }

            return publicResponse;

        }


        #endregion

        #region Public Methods for MyTax

#pragma warning disable SYSLIB0014 // Type or member is obsolete
        /// <summary>
        /// Returns only the converted response. The private ConvertToPublicResponse drops
        /// ResponseForStatus, so callers get status, message and Content but no typed payload.
        /// </summary>
        [Obsolete]
        public async Task<IDatevApiResponse> GetDatevMyTaxClientsAsync(
            string accessToken)
        {
            _log.Info($@"GetDatevMyTaxClientsAsync()");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxDocuments.GetClientsAsync(accessToken);

            return ConvertToPublicResponse(response);
        }

        /// <summary>
        /// Follows the same pattern for a single client id, also without a typed payload.
        /// </summary>
        [Obsolete]
        public async Task<IDatevApiResponse> GetDatevMyTaxClientAsync(
            string accessToken,
            string clientId)
        {
            _log.Info($@"GetDatevMyTaxClientAsync( clientId: '{clientId}' )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxDocuments.GetClientAsync(accessToken, clientId);

            return ConvertToPublicResponse(response);
        }
#pragma warning restore SYSLIB0014 // Type or member is obsolete

        /// <summary>
        /// Always throws. Because the method is async, the NotSupportedException is stored in the
        /// returned task and surfaces only when the task is awaited.
        /// </summary>
        public async Task<IDatevApiResponse> GetDatevMyTaxClientCategoriesAsync(
            string accessToken,
            string clientId,
            int year)
        {
            throw new NotSupportedException("Categories are now by year");
        }

        /// <summary>
        /// Builds the my-tax consultant → client tree by paging the income-tax client list 500
        /// clients at a time. A missing payload returns whatever has been collected so far, which
        /// may include earlier pages.
        /// </summary>
        public async Task<DatevMyTaxesStructure> GetDatevMeineSteuernStructureAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevMeineSteuernStructureAsync()");

            DatevMyTaxesStructure datevMyTaxesStructure = new();

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // The limiter is awaited once before the loop, not before each page.
            await _apiCallLimiter.AwaitApiCallLimiter();

            int top = 500;
            int skip = 0;

            bool continueFetch = false;
            // Paging continues only after a full page. 1200 clients give requests at skip 0, 500
            // and 1000; the last returns 200 and ends the loop. With exactly 1000 clients, a third
            // request returns an empty page and ends it.
            do
            {
                continueFetch = false;
                var response = await _myTaxIncomeTaxDocuments.GetClientsAsync(
                    await getAccessTokenAsync.Invoke(),
                    top,
                    skip);

                if (response?.ResponseForStatus == null )
                {
                    _log.Warn($@"no my-tax clients received");
                    return datevMyTaxesStructure;
                }

                // A payload of another type leaves continueFetch false, so the loop ends after
                // this page.
                if (response.ResponseForStatus is MyTaxConnectIncomeGetClientsResponse myTaxesResponse)
                {
                    _log.Debug($@"my-tax clients total: {myTaxesResponse.TotalItems}");
                    _log.Debug($@"my-tax clients received: {myTaxesResponse.ApiMyTaxClients.Count}");
                    // These counters restart for every page, while the percentage divides by the
                    // overall TotalItems.
                    int processedClients = 0;
                    int statusInPercentPrev = 0;
                    foreach (var myTaxesApiClient in myTaxesResponse.ApiMyTaxClients)
                    {
                        // Cancellation leaves only this page's loop. The full-page test below
                        // still runs afterwards.
                        if (CancellationToken.IsCancellationRequested)
                        {
                            _log.Warn("cancellation requested while fetching DATEV my-tax clients");
                            break;
                        }
                        AddClientToStructure(ref datevMyTaxesStructure, myTaxesApiClient);
                        processedClients++;

                        // Example: with TotalItems 50, client 5 gives 10 and is reported, while
                        // client 6 gives 12 and is not.
                        int statusInPercent = processedClients * 100 / myTaxesResponse.TotalItems;

                        // Reports only on a new multiple of ten. Because the previous value starts
                        // at 0, that allows at most ten reports per page: 10, 20 and so on up to
                        // 100.
                        if (statusInPercent != statusInPercentPrev
                            && statusInPercent % 10 == 0)
                        {
                            _log.Verbose(
                            $"STATUS : {processedClients} / {myTaxesResponse.TotalItems} = {statusInPercent} %"
                            , VerbosityLevel.Trace
                            );
                            statusInPercentPrev = statusInPercent;
                            progress?.Report(new ProgressModel(){PercentageComplete = statusInPercent});
                        }
                    }

                    if (myTaxesResponse.ApiMyTaxClients.Count == top)
                    {
                        continueFetch = true;
                    }
                }

                if(continueFetch)
                {
                    skip += top;
                }

            } while (continueFetch);

            stopWatch.Stop();
            _log.Debug($@"fetch structure took {stopWatch.Elapsed}");
            return datevMyTaxesStructure;
        }

        /// <summary>
        /// Adds one API client under its consultant and creates the consultant the first time it is
        /// seen, so consultants appear in first-seen order. The method only changes the structure
        /// and never reassigns it, so the ref modifier has no effect on the caller's variable.
        /// </summary>
        private void AddClientToStructure(
            ref DatevMyTaxesStructure datevMyTaxesStructure,
            ApiMyTaxClient myTaxesApiClient)
        {
            // Called before ConsultantNumber, ClientNumber and BaseNumber are read, since the
            // lines below convert them to int.
            myTaxesApiClient.SetNumbers();
            DatevMyTaxesClient client = new()
            {
                ConsultantNumber = Convert.ToInt32(myTaxesApiClient.ConsultantNumber!),
                ClientNumber = Convert.ToInt32(myTaxesApiClient.ClientNumber!),
                BaseNumber = Convert.ToInt32(myTaxesApiClient.BaseNumber!),
                Id = myTaxesApiClient.ClientId,
                Name = myTaxesApiClient.ClientName,
                ClientZmoid = myTaxesApiClient.ClientZmoid
            };

            // Compares against the string form, which matches how new consultants are keyed just
            // below.
            DatevMyTaxesConsultant? consultant = datevMyTaxesStructure.DatevMyTaxesConsultants
                .FirstOrDefault(c => c.ConsultantNumber == Convert.ToString(myTaxesApiClient.ConsultantNumber));
            if (consultant == null)
            {
                consultant = new()
                {
                    ConsultantNumber = Convert.ToString(myTaxesApiClient.ConsultantNumber)
                };
                datevMyTaxesStructure.DatevMyTaxesConsultants.Add(consultant);
            }

            consultant.DatevMyTaxesClients.Add(client);
        }


        /// <summary>
        /// Fetches categories per tax year through the obsolete my-tax request object, one limited
        /// request per year in the order given. A year whose payload is not MyTaxGetCategories is
        /// still added with no categories, so the result has exactly one entry per requested year.
        /// </summary>
        public async Task<List<DatevMyTaxesYear>> GetMyTaxYearsAndCategoriesAsync(
            string accessToken,
            string clientId,
            List<int>? years = null,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetMyTaxYearsAndCategoriesAsync()");

            List<DatevMyTaxesYear> datevMyTaxesYears = new();

            // Null falls back to the six default years. An empty list stays empty and gives an
            // empty result.
            if (years == null)
            {
                years = GetDefaultYears();
            }

            _log.Debug("years: " + string.Join(", ", years));

            foreach (var taxYear in years)
            {
                await _apiCallLimiter.AwaitApiCallLimiter();
                var response = await _myTaxDocuments.GetClientCategoriesAsync(
                    accessToken,
                    clientId,
                    taxYear);

                // Save categories
                DatevMyTaxesYear datevMyTaxesYear = new()
                {
                    TaxYear = taxYear,
                    LastUpdate = DateTime.Now,
                };

                if (response.ResponseForStatus is MyTaxGetCategories myTaxGetCategories)
                {
                    foreach (var apiCategory in myTaxGetCategories.Categories.Categories)
                    {
                        // The category Id joins name and metadata key with an underscore, for
                        // example name X and key K give X_K.
                        DatevMyTaxesCategory datevMyTaxesCategory = new()
                        {
                            Id = apiCategory.Name + "_" + apiCategory.MetadataKey,
                            Name = apiCategory.Name,
                            MetadataKey = apiCategory.MetadataKey,
                            Year = taxYear
                        };

                        // Subcategories keep the API's own Id and name.
                        foreach (var apiSubCategory in apiCategory.SubCategories)
                        {
                            DatevMyTaxesSubCategory datevMyTaxesSubCategory = new()
                            {
                                Id = apiSubCategory.Id,
                                Name= apiSubCategory.Name
                            };

                            datevMyTaxesCategory.SubCategories.Add(datevMyTaxesSubCategory);
                        }

                        datevMyTaxesYear.Categories.Add(datevMyTaxesCategory);
                    }
                }

                datevMyTaxesYears.Add(datevMyTaxesYear);
            }

            return datevMyTaxesYears;
        }

        /// <summary>
        /// Uploads to my-tax using whichever metadata shape the caller supplied. Metadata that
        /// matches neither type leaves apiMetaData null, and it is still passed on unchanged.
        /// </summary>
        public async Task<IDatevApiResponse> PostDatevMyTaxDocumentsAsync(
            string accessToken,
            string clientId,
            string file,
            IDocumentMetadata metaData,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"PostDatevMyTaxDocumentsAsync()");

            IApiMetaData? apiMetaData = null;

            // The types are tested in this order, so an object matching the first test never
            // reaches the second.
            if (metaData is DocumentMetadata dm)
            {
                apiMetaData = new ApiMetaData()
                {
                    TaxYear = dm.TaxYear,
                    CategoryMetadataKey = dm.CategoryMetadataKey
                };
            }
            else if (metaData is DocumentMetaDataWithSubCategory dmwsc)
            {
                apiMetaData = new ApiMetaDataWithSubCategory()
                {
                    TaxYear = dmwsc.TaxYear,
                    CategoryMetadataKey = dmwsc.CategoryMetadataKey,
                    SubCategoryId = dmwsc.SubCategoryId
                };
            }

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxDocuments.PostDocumentsAsync(
                accessToken,
                clientId,
                apiMetaData!,
                file);

            // On a matching payload the document ids are copied into a public
            // MyTaxPostDocumentResponse. Otherwise the converted response is returned without
            // changes.
            var publicResponse = response.ConvertToPublicResponse();

            if (response.ResponseForStatus is MyTaxApiPostDocumentResponse mypr)
            {
                publicResponse.ResponseForStatus = new MyTaxPostDocumentResponse();
                foreach (var documentId in mypr.DocumentIds.DocumentIds)
                {
                    ((MyTaxPostDocumentResponse)publicResponse.ResponseForStatus).DocumentIds.Add(documentId);
                }
            }

            return publicResponse;
        }

        /// <summary>
        /// Always throws. As with GetDatevMyTaxClientCategoriesAsync, the exception is stored in
        /// the returned task.
        /// </summary>
        public async Task<IDatevApiResponse> PostDatevMyTaxQueryIncompleteAsync(
            string accessToken,
            string clientId,
            List<string> datevDocumentIds)
        {
            throw new NotSupportedException("Deleted on V2");
        }

        #endregion

        #region Public Methods for MyTaxConnectIncomeTax

        /// <summary>
        /// Returns one page only. Null top, skip and searchText are passed straight through, so the
        /// request object decides the defaults. A payload of another type gives an empty list.
        /// </summary>
        public async Task<List<DatevMyTaxClient>> MyTaxConnectGetClientsAsync(
            string accessToken,
            int? top = null,
            int? skip = null,
            string? searchText = null)
        {
            _log.Info($@"MyTaxConnectGetClients()");

            List<DatevMyTaxClient> clients = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxIncomeTaxDocuments.GetClientsAsync(
                accessToken,
                top,
                skip,
                searchText);
            OnResponseReceived(response.ConvertToPublicResponse());

            if (response.ResponseForStatus is MyTaxConnectIncomeGetClientsResponse myTaxesResponse)
            {
                foreach (var myTaxesApiClient in myTaxesResponse.ApiMyTaxClients)
                {
                    DatevMyTaxClient newClient = new()
                    {
                        Id = myTaxesApiClient.ClientId,
                        Email = myTaxesApiClient.ClientEmail,
                        Lueid = myTaxesApiClient.ClientLueid,
                        Name = myTaxesApiClient.ClientName,
                        Zmoid= myTaxesApiClient.ClientZmoid
                    };
                    clients.Add(newClient);
                }
            }

            return clients;
        }

        /// <summary>
        /// Never returns null. When the payload does not match, an empty DatevMyTaxClient is
        /// returned, so callers must check its fields rather than test for null.
        /// </summary>
        public async Task<DatevMyTaxClient> MyTaxConnectGetClientAsync(
            string accessToken,
            string clientId)
        {
            _log.Info($@"MyTaxConnectGetClientAsync( clientId: '{clientId}' )");

            DatevMyTaxClient client = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxIncomeTaxDocuments.GetClientAsync(
                accessToken,
                clientId);
            OnResponseReceived(response.ConvertToPublicResponse());

            if (response.ResponseForStatus is MyTaxConnectIncomeGetClientResponse myTaxResponse)
            {
                client = new()
                {
                    Id = myTaxResponse.ApiMyTaxClient.ClientId,
                    Email = myTaxResponse.ApiMyTaxClient.ClientEmail,
                    Lueid = myTaxResponse.ApiMyTaxClient.ClientLueid,
                    Name = myTaxResponse.ApiMyTaxClient.ClientName,
                    Zmoid = myTaxResponse.ApiMyTaxClient.ClientZmoid
                };
            }

            return client;
        }

        /// <summary>
        /// Returns the converted response without inspecting it. The year is sent as its decimal
        /// string form.
        /// </summary>
        public async Task<IApiResponse?> MyTaxPostDocumentsAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientId,
            string file,
            int year,
            string folderId,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"MyTaxPostDocumentsAsync( clientId: '{clientId}', file: '{file}', year: '{year}', folderId: '{folderId}' )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxIncomeTaxDocuments.PostDocument(
                await getAccessTokenAsync.Invoke(),
                clientId,
                year.ToString(),
                folderId,
                file);

            return response.ConvertToPublicResponse();
        }

        /// <summary>
        /// Reports only success or failure; the response body is discarded.
        /// </summary>
        public async Task<bool> PostDatevMyTaxesYearAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientId,
            string year,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"PostDatevMyTaxesYearAsync( clientId: '{clientId}', year: '{year}' )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _myTaxIncomeTaxDocuments.PostClientTaxYearAsync(
                await getAccessTokenAsync.Invoke(),
                clientId,
                year);

            return response.IsSuccessful;
        }

        /// <summary>
        /// Returns the folder payload, or null when the response carries anything else.
        /// </summary>
        public async Task<ApiMyTaxClientTaxYearFolder?> GetDatevMyTaxesYearFoldersAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientId,
            int year,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevMyTaxesYearFoldersAsync( clientId: '{clientId}', year: {year} )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = _myTaxIncomeTaxDocuments.GetClientTaxYearFolders(
                await getAccessTokenAsync.Invoke(),
                clientId,
                year.ToString());

            if (response.ResponseForStatus is MyTaxConnectIncomeGetClientTaxYearFoldersResponse mycif)
            {
                return mycif.ApiMyTaxClientTaxYearFolders;
            }

            return null;
        }

        /// <summary>
        /// Combines addable and existing tax years into one object, or returns null when the
        /// payload does not match.
        /// </summary>
        public async Task<ApiMyTaxesYears?> GetDatevMyTaxesYearAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientId,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevMyTaxesYearAsync( clientId: '{clientId}' )");

            ApiMyTaxesYears myTaxes = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = _myTaxIncomeTaxDocuments.GetClientTaxYears(
                await getAccessTokenAsync.Invoke(),
                clientId);

            if (response.ResponseForStatus is MyTaxConnectIncomeGetClientTaxYearsResponse mycir)
            {
                myTaxes.AddableYears = mycir.ApiMyTaxClientTaxYears.AddableTaxYears;
                myTaxes.AvailableYears = mycir.ApiMyTaxClientTaxYears.TaxYears;
                return myTaxes;
            }

            return null;
        }

        #endregion
        #region Public Methods for Personnel

        /// <summary>
        /// Returns null rather than an empty object when the payload does not match.
        /// </summary>
        public async Task<ApiPersonnelClients?> GetDatevPersonnelClientsAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevPersonnelClientsAsync()");

            ApiPersonnelClients personnelCLients = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _personnelDocuments.GetClientAsync(
                await getAccessTokenAsync.Invoke());

            if (response.ResponseForStatus is PersonnelGetClientResponse pgcr)
            {
                personnelCLients.Clients = pgcr.PersonnelClients;
                return personnelCLients;
            }

            return null;
        }

        /// <summary>
        /// Only the status field of the health payload is returned, or null when the payload does
        /// not match.
        /// </summary>
        public async Task<ApiPersonnelHealth?> GetDatevPersonnelHealthAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"GetDatevPersonnelClientsAsync( )");

            ApiPersonnelHealth health = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _personnelDocuments.GetHealthAsync(
                await getAccessTokenAsync.Invoke());

            if (response.ResponseForStatus is PersonnelGetHealthResponse pr)
            {
                health.Status = pr.PersonnelHealth.Status;
                return health;
            }

            return null;
        }

        /// <summary>
        /// Returns the request object's response directly, with no conversion and no response
        /// event.
        /// </summary>
        public async Task<IApiResponse> PostDatevPersonnelDocumentByGuidAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientGuid,
            string file,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"PostDatevPersonnelDocumentByGuidAsync( clientGuid: '{clientGuid}' )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _personnelDocuments.PostDocumentWithGuidAsync(
                await getAccessTokenAsync.Invoke(),
                clientGuid,
                file);

            return response;
        }

        /// <summary>
        /// Works like the GUID variant but addresses the client by id, and also returns the raw
        /// response.
        /// </summary>
        public async Task<IApiResponse> PostDatevPersonnelDocumentByClientIdAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            string clientId,
            string file,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"PostDatevPersonnelDocumentByClientIdAsync( file: '{file}' )");

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _personnelDocuments.PostDocumentWithClientIdAsync(
                await getAccessTokenAsync.Invoke(),
                clientId,
                file);

            return response;
        }



        #endregion
        #region Public Methods for MasterDataMasterClients

        /// <summary>
        /// Converts each master client into a MasterDataClient. DataEnvironmentNumber,
        /// Container.Number and Container.ConsultantNumber must be present, because Value on an
        /// empty nullable throws InvalidOperationException and aborts the whole list. A payload of
        /// another type gives an empty list.
        /// </summary>
        public async Task<List<MasterDataClient>> GetMasterClientsAsync(
            GetAccessTokenAsync getAccessTokenAsync,
            IProgress<ProgressModel>? progress = null)
        {
            _log.Info($@"MyTaxConnectGetClients()");

            List<MasterDataClient> clients = new();

            await _apiCallLimiter.AwaitApiCallLimiter();
            var response = await _masterDataMasterClients.GetMasterClientsAsync(
                await getAccessTokenAsync.Invoke());
            OnResponseReceived(response.ConvertToPublicResponse());

            if (response.ResponseForStatus is MasterDataMasterClientResponse publicResponse)
            {
                foreach (var apiClient in publicResponse.ApiMyTaxClients)
                {
                    MasterDataClient client = new(
                        apiClient.Id.ToString(),
                        apiClient.DataEnvironmentNumber!.Value,
                        apiClient.Container.Name,
                        apiClient.Container.Number!.Value,
                        apiClient.Container.ConsultantNumber!.Value
                        );
                    clients.Add(client);
                }
            }

            return clients;
        }

        #endregion


        #endregion
    }
}
