using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// A DMS domain holding folders, which in turn hold registers.
/// </summary>
public class DmsDomain
{
    /// <summary>
    /// The ID of the domain
    /// </summary>
    public int? Id { get; set; }

    /// <summary>
    /// The name of the domain
    /// </summary>
    public string Name { get; set; }
    
    /// <summary>
    /// A list of folders in this domain
    /// </summary>
    public List<DmsDomainFolder> Folders { get; set; }

    /// <summary>
    /// Both constructors create Folders, so ToString can read Folders.Count without a null check.
    /// </summary>
    public DmsDomain()
    {
        Folders = new List<DmsDomainFolder>();
    }
    
    /// <summary>
    /// Returns an instance of a domain with the provided data
    /// </summary>
    /// <param name="id">ID of the domain</param>
    /// <param name="name">Name of the domain</param>
    public DmsDomain(int? id, string name)
    {
        // Id is nullable, so a domain can be created before its id is known.
        Id = id;
        Name = name;
        Folders = new List<DmsDomainFolder>();
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // This throws if Folders was set to null, because Count is read without a null check.
        return $"Domain - Id: {Id}, Name: {Name}, Folders: {Folders.Count}";
    }
}
