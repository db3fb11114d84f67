/*
 * Contract implemented by DocumentManagementV200. It offers the same listing and info calls as
 * IDocumentManagement, but document creation takes a DocumentCreateV200, and it adds property
 * templates and a separate file upload. Every call returns the wrapped response, whose
 * ResponseForStatus holds the deserialized body model.
 */
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.V200;
using System.Threading.Tasks;
using Response = Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;

namespace Evdanor.Datev.DesktopAPIs.Interfaces.Internal;

internal interface IDocumentManagementV200
{
    DesktopApiSettings Settings { get; set; }

    Task<IDatevApiResponse> GetDocuments(string filter = "");
    Task<IDatevApiResponse> PostDocuments(DocumentCreateV200 documentCreate);
    Task<IDatevApiResponse> GetDomains();
    Task<IDatevApiResponse> GetDocumentStates();
    Task<IDatevApiResponse> GetInfo();
    Task<IDatevApiResponse> GetPropertyTemplates();
    Task<IDatevApiResponse> PostDocumentFiles(string file);
}
