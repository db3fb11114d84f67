/*
 * An implementation exposes a DATEV client id and secret, selected per app through
 * SetDatevApiAppCredentials.
 */
namespace Evdanor.Models.Datev
{
    public enum DatevCredentialsApp
    {
        EvdanorKanzlei = 0,
        EvdanorTransferServer = 1
    }

    public interface IDatevApiAppCredentials
    {
        string ClientId { get; }
        string ClientSecret { get; }
        void SetDatevApiAppCredentials(DatevCredentialsApp datevCredentialsApp);
    }
}
