using Evdanor.Datev.DesktopAPIs.Models;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public;
using Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V120;
using Evdanor.Datev.DesktopAPIs.Models.SCIM.Public;
using Evdanor.Models.Datev.DatevDms;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Evdanor.Datev.DesktopAPIs.Interfaces;
/// <summary>
/// Public entry point for the callers; it returns models, while the internal interfaces return raw
/// IDatevApiResponse wrappers.
/// </summary>
public interface IDatevDesktopApis
{
    // Configuration for the HttpClient
    WebProxy WebProxy { get; set; }
    /// <summary>
    /// Timeout, proxy and token set here apply to the HTTP calls made by the implementation.
    /// </summary>
    TimeSpan Timeout { get; set; }
    CancellationToken CancellationToken { get; set; }

    DesktopApiSettings Settings { get; set; }

    /// <summary>
    /// LastError and LastException describe the most recent failed call, since the methods return
    /// models and not status codes.
    /// </summary>
    string LastError { get; }
    Exception? LastException { get; }


    // Client Master Data
   
    /// <summary>
    /// This method can be used to request a list of available Clients (materialized and unmaterialized).
    /// </summary>
    Task<List<DmsClient>> ClientMasterDataGetClientsAsync();


    // Diagnostics & Functional Test

    /// <summary>
    /// This method calls the 'v2.0 DocMan API GetEcho' method.
    /// </summary>
    /// <returns>TRUE=success | FALSE=failure</returns>
    Task<bool> DiagGetEchoAsync();


    // DMS V120

    /// <summary>
    /// This method can be used to request a list of available DMS Documents.
    /// </summary>
    Task<List<Document>> DmsGetDocumentsAsync();

    /// <summary>
    /// This method can be used to post a new document.
    /// </summary>
    /// <param name="file">The full path and filename of the file to upload</param>
    /// <param name="datevUserId">The user id of the DATEV user you want to upload the document for (mandatory for single sign on (SSO) with Connect Online)</param>
    /// <param name="datevClientId">DATEV Client ID. For the SSO alternative Connect Online you need to pass the GUID. For the authentication alternatives DATEV Service Account and DATEV UNTERNEHMEN ONLINE you can omit this ID (depending on the number of accessible clients) or use either GUID or the Client Number</param>
    /// <param name="dmsClass">The class of document to be created</param>
    /// <param name="dmsDomainId">The ID of the domain to create the document under (default: 1)</param>
    /// <param name="dmsFolderId">The ID of the folder to place the document in (default: null)</param>
    /// <param name="dmsRegisterId">The ID of the register to place the document in (default: null)</param>
    /// <param name="belegStateId">The ID of the desired belegstate – depending on the ‘DefaultBelegStateBehavior’ in ‘cmod.ini’ (‘\\server\dvd\Unternehmen\86_DMS\’) of the IIS server. If 'DefaultBelegStateBehavior' is set to 'DENY' then a value different from ‘null’ must match one of the desired registers *belegstates*</param>
    /// <returns>HttpStatusCode.OK: Success</returns>
    Task<Document> DmsPostDocumentsAsync(string file, string datevUserId, string datevClientId, DmsClass dmsClass, int? dmsDomainId = 1, int? dmsFolderId = default, int? dmsRegisterId = default, int? belegStateId = default);


    // DMS V200

    /// <summary>
    /// This method can be used to post a new document.
    /// </summary>
    /// <param name="file">The full path and filename of the file to upload</param>
    /// <param name="dmsFeature">The feature of the document to be created</param>
    /// <param name="classId">Technical id of the class that is uploaded into the DATEV DMS server</param>
    /// <param name="domainId">ID of the domain that the document should be created in</param>
    /// <param name="folderId">The ID of the folder to place the document in (optional)</param>
    /// <param name="registerId">The ID of the register to place the document in (optional).</param>
    /// <param name="documentStateId">The id of the desired BelegState. The belegstates are NOT the workflow states.</param>
    /// <param name="userId">DATEV user id of the DATEV user you want to upload the document for (mandatory)</param>
    /// <param name="correspondencePartnerGuid">DATEV correspondence partner id related to this document (mandatory for domains 1 and 2)</param>
    /// <param name="description">Description of the document</param>
    /// <param name="propertyTemplateId">Customer property template (order/job related metadata)</param>
    /// <returns>HttpStatusCode.OK: Success</returns>
    Task<Models.DMS.Public.V200.Document> DmsPostDocumentsV2Async(string file, DmsFeature dmsFeature, int classId, int? domainId, int? folderId, int? registerId, int documentStateId, string userId, string correspondencePartnerGuid, string description, int? propertyTemplateId = default);


    // SCIM V250

    /// <summary>
    /// This method can be used to request a list of available available users.
    /// </summary>
    Task<List<ScimDatevUser>> ScimGetUsersAsync();

    /// <summary>
    /// This method can be used to request the current user.
    /// </summary>
    /// <returns>HttpStatusCode.OK (json object)</returns>
    Task<ScimDatevUser> ScimGetUsersMeAsync();

    /// <summary>
    /// This method can be used to request a list of available DATEV-Groups.
    /// </summary>
    Task<List<DatevGroup>> ScimGetGroupsAsync();

    /// <summary>
    /// Domains, structure, states, info and templates are read from the document management
    /// interface and mapped to public models.
    /// </summary>
    Task<List<DmsDomain>> DmsGetDomainsAsync();
    Task<DmsStructure> DmsGetStructureAsync();
    Task<List<DocumentState>> DmsGetDocumentStatesAsync();
    Task<Info> DmsGetInfoAsync();
    /// <summary>
    /// The fully qualified type separates the V200 model from names of the same kind in the V120
    /// namespace.
    /// </summary>
    Task<List<Models.DMS.Public.V200.PropertyTemplate>> DmsGetPropertyTemplatesAsync();
}
