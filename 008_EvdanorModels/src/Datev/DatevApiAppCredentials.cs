/*
 * Holds the client id and client secret of one of two DATEV API app registrations, chosen by a
 * DatevCredentialsApp value. The constructor selects EvdanorKanzlei. Callers switch pairs later
 * through SetDatevApiAppCredentials, which overwrites both properties together.
 */
using Evdanor.Logging.Interfaces;
using System;

namespace Evdanor.Models.Datev
{
    public class DatevApiAppCredentials : IDatevApiAppCredentials
    {
        private readonly ILogger _log;

        public DatevApiAppCredentials(ILogger logger)
        {
            // A null logger throws a plain Exception before any credentials are set.
            _log = logger ?? throw new Exception("ILogger not initialized!");
            SetDatevApiAppCredentials(DatevCredentialsApp.EvdanorKanzlei);
        }

        /// <summary>
        /// The private setters mean only SetDatevApiAppCredentials changes ClientId and
        /// ClientSecret, so the two always come from the same pair.
        /// </summary>
        public string ClientId { get; private set; }
        public string ClientSecret { get; private set; }

        private const string EVDANOR_KANZLEI_CLIENT_ID = "YOUR_DATEV_KANZLEI_CLIENT_ID";
        private const string EVDANOR_KANZLEI_CLIENT_SECRET = "YOUR_DATEV_KANZLEI_CLIENT_SECRET";

        private const string EVDANOR_TRANSFER_SERVER_CLIENT_ID = "YOUR_DATEV_TRANSFER_SERVER_CLIENT_ID";
        private const string EVDANOR_TRANSFER_SERVER_CLIENT_SECRET = "YOUR_DATEV_TRANSFER_SERVER_CLIENT_SECRET";

        public void SetDatevApiAppCredentials(DatevCredentialsApp datevCredentialsApp)
        {
            switch (datevCredentialsApp)
            {
                case DatevCredentialsApp.EvdanorKanzlei:
                // Any value other than EvdanorTransferServer, including an undefined integer cast
                // to the enum, lands here and gets the Kanzlei pair.
                default:
                    ClientId = EVDANOR_KANZLEI_CLIENT_ID;
                    ClientSecret = EVDANOR_KANZLEI_CLIENT_SECRET;
                    break;
                case DatevCredentialsApp.EvdanorTransferServer:
                    ClientId = EVDANOR_TRANSFER_SERVER_CLIENT_ID;
                    ClientSecret = EVDANOR_TRANSFER_SERVER_CLIENT_SECRET;
                    break;
            }
        }
    }
}
