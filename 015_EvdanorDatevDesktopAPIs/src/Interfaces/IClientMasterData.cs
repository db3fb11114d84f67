/*
 * Contract for requesting the client list, returning the wrapped API response; Settings carries
 * the desktop API configuration used by implementations.
 */
using Evdanor.Datev.DesktopAPIs.Interfaces.Internal;
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal.Responses;
using System.Threading.Tasks;
using Response = Evdanor.Datev.DesktopAPIs.Models.ClientMasterData.Internal.Responses;

namespace Evdanor.Datev.DesktopAPIs.Interfaces;

internal interface IClientMasterData
{
    DesktopApiSettings Settings { get; set; }

    Task<IDatevApiResponse> GetClientsAsync();
}
