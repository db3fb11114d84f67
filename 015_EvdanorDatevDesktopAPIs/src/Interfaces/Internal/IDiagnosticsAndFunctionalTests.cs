/*
 * Contract for two diagnostic calls, an echo and a domain listing, each returning the wrapped
 * response; Settings holds the configuration.
 */
using Evdanor.Datev.DesktopAPIs.Models;
using System.Threading.Tasks;
using Response = Evdanor.Datev.DesktopAPIs.Models.Diag.Internal.Responses;

namespace Evdanor.Datev.DesktopAPIs.Interfaces.Internal;

internal interface IDiagnosticsAndFunctionalTests
{
    DesktopApiSettings Settings { get; set; }
    Task<IDatevApiResponse> GetEchoAsync();
    Task<IDatevApiResponse> GetDomainsAsync();
}
