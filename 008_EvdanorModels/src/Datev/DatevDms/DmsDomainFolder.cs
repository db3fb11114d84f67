using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// The middle level of the DMS tree: a folder inside a domain that holds registers.
/// </summary>
public class DmsDomainFolder
{
    /// <summary>
    /// The ID of the domain folder
    /// </summary>
    public int? Id { get; set; }

    /// <summary>
    /// The name of the domain folder
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// A list of registers in this domain folder
    /// </summary>
    public List<DmsRegister> Registers { get; set; }

    /// <summary>
    /// Registers starts empty in both constructors.
    /// </summary>
    public DmsDomainFolder()
    {
        Registers = new List<DmsRegister>();
    }

    /// <summary>
    /// Returns an instance of a domain folder with the provided data
    /// </summary>
    /// <param name="id">ID of the domain folder</param>
    /// <param name="name">Name of the domain folder</param>
    public DmsDomainFolder(int? id, string name)
    {
        Id = id;
        Name = name;
        Registers = new List<DmsRegister>();
    }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // This throws if Registers was set to null, because Count is read without a null check.
        return $"DomainFolder - Id: {Id}, Name: {Name}, Registers: {Registers.Count}";
    }
}
