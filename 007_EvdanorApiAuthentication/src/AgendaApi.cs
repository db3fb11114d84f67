using IdentityModel.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Evdanor.ApiAuthentication.Models.Agenda;
using Evdanor.Logging.Interfaces;
using Evdanor.Models.Agenda;
using TokenResponse = Evdanor.ApiAuthentication.Models.TokenResponse;

namespace Evdanor.ApiAuthentication;

/// <summary>
/// Sign-in to Agenda (OpenID Connect authorization code flow with PKCE) and the Agenda client list
/// ("Belegverwaltung Online": offices, their clients and each client's targets). The endpoints of
/// the sign-in come from the openid-configuration of <see cref="AgendaAuthority"/>.
/// </summary>
public class AgendaApi : OAuth2<AgendaUserInfo>
{
    private readonly ILogger _log;

    private const string CLIENT_ID = "YOUR_AGENDA_CLIENT_ID";
    private const string CLIENT_SECRET = "YOUR_AGENDA_CLIENT_SECRET";
    protected override string ClientId => CLIENT_ID;
    protected override string ClientSecret => CLIENT_SECRET;

    /// <summary>
    /// Setting: base URL of the Agenda sign-in server (OpenID issuer); its
    /// /.well-known/openid-configuration names the endpoints. Not known to the code: must be set.
    /// </summary>
    public static string AgendaAuthority { get; set; } = "";

    /// <summary>
    /// Setting: full URL of the Agenda endpoint that lists the offices, clients and targets
    /// (answer: <see cref="AgendaRoutingApiResponse"/>). Not known to the code: must be set.
    /// </summary>
    public static string AgendaClientsEndpoint { get; set; } = "";

    private DiscoveryDocumentResponse _discoveryDocument;

    protected override string Scope => SCOPE + " email";

    protected override string DiscoveryDocumentEndpoint => AgendaAuthority.TrimEnd('/') + "/.well-known/openid-configuration";
    protected override string ApiBaseUrl => AgendaAuthority;
    protected override string ValidAudience => ClientId;

    protected override string AuthorizationRequestUri => _discoveryDocument?.AuthorizeEndpoint;
    protected override string ApiTokenEndpoint => _discoveryDocument?.TokenEndpoint;
    protected override string TokenRequestUri => _discoveryDocument?.TokenEndpoint;
    protected override string ApiUserInfoEndpoint => _discoveryDocument?.UserInfoEndpoint;
    protected override string RevocationRequestUri => _discoveryDocument?.RevocationEndpoint;

    public AgendaApi(ILogger logger) : base(logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    public override async Task RunAsync()
    {
        await LoadDiscoveryDocumentAsync();
        await base.RunAsync();
    }

    public override async Task<bool> RunAsync(string tokenStorageFile, bool forceNewLogin = false)
    {
        await LoadDiscoveryDocumentAsync();
        return await base.RunAsync(tokenStorageFile, forceNewLogin);
    }

    public override async Task<TokenResponse> RequestAccessTokenAsync(string refreshToken)
    {
        await LoadDiscoveryDocumentAsync();
        return await base.RequestAccessTokenAsync(refreshToken);
    }

    /// <summary>
    /// Fetches the offices with their clients and targets for the signed-in user; throws when the
    /// request fails, so the caller shows the error.
    /// </summary>
    public async Task<AgendaApiUserInfo> GetClientsAsync()
    {
        _log.Info($"{nameof(GetClientsAsync)}( endpoint: '{AgendaClientsEndpoint}' )");

        var accessToken = await GetAccessTokenAsync();

        var restClient = RestSharpHelper.CreateRestClient(AgendaClientsEndpoint);
        var request = new RestRequest("", Method.Get);
        request.AddHeader("Accept", "application/json;charset=utf-8");
        request.AddHeader("Authorization", "Bearer " + accessToken);

        var response = await restClient.ExecuteAsync(request);

        _log.Result(response.IsSuccessful, "response result");

        if (!response.IsSuccessful)
            throw new Exception($"Agenda clients request failed: {response.StatusCode} {response.StatusDescription} {response.ErrorMessage}");

        return ToAgendaApiUserInfo(JsonConvert.DeserializeObject<AgendaRoutingApiResponse>(response.Content));
    }

    /// <summary>
    /// Offices and clients are keyed by name. A client's value holds its targets, either as a list
    /// of target objects or as an object keyed by target name (a target without a name takes its
    /// key).
    /// </summary>
    internal static AgendaApiUserInfo ToAgendaApiUserInfo(AgendaRoutingApiResponse routing)
    {
        var agendaApiUserInfo = new AgendaApiUserInfo();
        if (routing?.AgendaKanzleis == null) return agendaApiUserInfo;

        foreach (var kanzlei in routing.AgendaKanzleis)
        {
            var agendaKanzlei = new AgendaKanzlei { Name = kanzlei.Key };

            foreach (var client in kanzlei.Value?.AgendaClients ?? new Dictionary<string, JToken>())
            {
                var agendaClient = new AgendaClient { Name = client.Key };

                if (client.Value is JArray targets)
                {
                    agendaClient.AgendaTargets.AddRange(targets.ToObject<List<AgendaTarget>>());
                }
                else if (client.Value is JObject targetsByName)
                {
                    foreach (var target in targetsByName.Properties())
                    {
                        var agendaTarget = target.Value is JObject ? target.Value.ToObject<AgendaTarget>() : new AgendaTarget { Id = target.Value.ToString() };
                        agendaTarget.Name ??= target.Name;
                        agendaClient.AgendaTargets.Add(agendaTarget);
                    }
                }

                agendaKanzlei.AgendaClients.Add(agendaClient);
            }

            agendaApiUserInfo.AgendaKanzleis.Add(agendaKanzlei);
        }

        return agendaApiUserInfo;
    }

    /// <summary>
    /// Reads the openid-configuration of the Agenda sign-in server once.
    /// </summary>
    protected async Task LoadDiscoveryDocumentAsync()
    {
        if (_discoveryDocument != null) return;

        _log.Info($"{nameof(LoadDiscoveryDocumentAsync)}( endpoint: '{DiscoveryDocumentEndpoint}' )");

        using var httpClient = new HttpClient();
        var discoveryDocument = await httpClient.GetDiscoveryDocumentAsync(DiscoveryDocumentEndpoint);

        if (discoveryDocument.IsError)
            throw new Exception($"Agenda openid-configuration not readable: '{DiscoveryDocumentEndpoint}' ({discoveryDocument.Error})");

        _discoveryDocument = discoveryDocument;
    }
}
