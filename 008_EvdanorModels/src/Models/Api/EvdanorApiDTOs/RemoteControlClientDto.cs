/*
 * Pairs a remote control program name with a remote client id; ToString prints both quoted.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class RemoteControlClientDto
    {
        public string RemoteControlProgramName { get; set; }

        public string RemoteClientId { get; set; }

        public override string ToString()
        {
            return $"RemoteControlClientDto - RemoteControlProgramName: '{RemoteControlProgramName}', RemoteClientId: '{RemoteClientId}'";
        }
    }
}
