/*
 * Records which remote-control program is in use and its client id. The class has only the
 * two-argument constructor, so both values are set at creation, though either may be null.
 */
namespace Evdanor.Models.Models.Api
{
    public class RemoteClientInformation
    {
        public string? RemoteControlProgramName { get; set; }
        public string? RemoteClientId { get; set; }

        public RemoteClientInformation(string? remoteControlProgramName, string? remoteClientId)
        {
            RemoteControlProgramName = remoteControlProgramName;
            RemoteClientId = remoteClientId;
        }

        public override string ToString()
        {
            return $"RemoteClientInformation - RemoteControlProgramName: '{RemoteControlProgramName}', RemoteClientId: '{RemoteClientId}'";
        }
    }
}
