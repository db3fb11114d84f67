using System.IO;
using Newtonsoft.Json;

namespace Evdanor.Models.Datev.DatevDms;

/// <summary>
/// A register, the lowest level of the DMS tree. Public construction requires a non-null id.
/// </summary>
public class DmsRegister
{
    /// <summary>
    /// Used to create a Register without name
    /// </summary>
    protected DmsRegister()
    {
    }

    /// <summary>
    /// Returns an instance of a register object with just an id provided
    /// </summary>
    /// <param name="id">The ID of the register</param>
    /// <exception cref="InvalidDataException">If the provided ID is not valid</exception>
    public DmsRegister(int? id = null)
    {
        // to ensure "id" is required (not null)
        if (id == null)
        {
            // A null id is rejected at once, so a register without an id can never be built
            // through this constructor.
            throw new InvalidDataException("id is a required property for Register and cannot be null");
        }
        Id = id;
    }

    /// <summary>
    /// Returns an instance of a register with the provided ID and name
    /// </summary>
    /// <param name="id">The ID of the register</param>
    /// <param name="name">The name of the register <i>(optional parameter)</i></param>
    /// <exception cref="InvalidDataException">If the provided ID is not valid</exception>
    public DmsRegister(int? id = null, string name = null)
    {
        // to ensure "id" is required (not null)
        if (id == null)
        {
            throw new InvalidDataException("id is a required property for Register and cannot be null");
        }
        Id = id;
        Name = name;
    }

    /// <summary>
    /// Gets or Sets Name
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or Sets Id
    /// </summary>
    public int? Id { get; set; }

    /// <summary>
    /// Returns the string presentation of the object
    /// </summary>
    /// <returns>String presentation of the object</returns>
    public override string ToString()
    {
        // Id and Name are printed without quotes, so a null Name shows as empty.
        return $"Register - Id: {Id}, Name: {Name}";
    }
}
