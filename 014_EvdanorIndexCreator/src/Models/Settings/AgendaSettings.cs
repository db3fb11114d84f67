namespace Evdanor.IndexCreator.Models.Settings;

    /// <summary>
    /// The Agenda sign-in authority and clients endpoint; the code names no host, so both stay
    /// empty until they are entered in the config file.
    /// </summary>
    public class AgendaSettings
    {
        public string AgendaAuthority { get; set; } = string.Empty;
        public string AgendaClientsEndpoint { get; set; } = string.Empty;
    }
