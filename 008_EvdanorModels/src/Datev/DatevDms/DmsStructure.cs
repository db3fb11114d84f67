/*
 * Container for a full DATEV DMS snapshot: domains, clients, users and property templates. The
 * constructor creates all four lists empty. ToString reads Count on each list, so it throws if a
 * setter has replaced one with null.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Datev.DatevDms;

public class DmsStructure
{
    public List<DmsDomain> DmsDomains { get; set; }
    public List<DmsClient> DmsClients { get; set; }
    public List<ScimDatevUser> DatevUsers { get; set; }
    public List<DmsPropertyTemplate> PropertyTemplates { get; set; }

    public DmsStructure()
    {
        DmsDomains = new List<DmsDomain>();
        DmsClients = new List<DmsClient>();
        DatevUsers = new List<ScimDatevUser>();
        PropertyTemplates = new List<DmsPropertyTemplate>();
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        return $"DmsStructure - DmsDomains: {DmsDomains.Count}, DmsClients: {DmsClients.Count}, " +
               $"DatevUsers: {DatevUsers.Count}, PropertyTemplates: {PropertyTemplates.Count}";
    }
}
