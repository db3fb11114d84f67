/*
 * Reads TeamViewer device information and client id, and sends the id with hardware id and
 * activation code to an API.
 */
using Evdanor.Models.Models.Api;

namespace Evdanor.Helper.Interfaces
{
    public interface ITeamViewerHelper
    {
        List<DeviceInfoValue> DetectTeamViewerInformation();

        bool TryGetTeamViewerClientId(out string clientId);

        Task<bool> TrySendClientIdToApiAsync(string hardwareId, string activationCode, string clientId);
    }
}
