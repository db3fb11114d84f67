/*
 * Contract for a document-management API that lists documents with an optional filter, creates
 * documents from a DocumentPost, and reads domains, document states and service info. Unlike the
 * V200 contract, it has no property-template or file-upload call.
 */
using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;
using System.Threading.Tasks;
using Response = Evdanor.Datev.DesktopAPIs.Models.DMS.Internal.Responses;

namespace Evdanor.Datev.DesktopAPIs.Interfaces.Internal;

internal interface IDocumentManagement
{
    DesktopApiSettings Settings { get; set; }

    Task<IDatevApiResponse> GetDocuments(string filter = "");
    Task<IDatevApiResponse> PostDocuments(DocumentPost documentPost);
    Task<IDatevApiResponse> GetDomains();
    Task<IDatevApiResponse> GetDocumentStates();
    Task<IDatevApiResponse> GetInfo();
}
