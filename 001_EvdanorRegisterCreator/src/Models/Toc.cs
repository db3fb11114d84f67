using System.Collections.Generic;
using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents the table of contents (toc) configuration for a specific structure type, including its identification,
///     structure type, and hyperlink text.<br />
///     This class describes the entire schematic and to be used configuration of a register structure.<br /><br />
/// </summary>
/// <remarks>
///     Use <see cref="RegisterToc" /> for easy access to the list of entries in the (printed) register.
/// </remarks>
public class Toc
{
    /// <summary>
    ///     The structure type (<see cref="StructureType"/>) for this object.
    /// </summary>
    public StructureType StructureType { get; set; }
    /// <summary>
    ///     The list of entries in the (printed) register.<br />
    ///     Though this list can not be set by the user, we need to make it settable {<em><b>${}set{}</b></em>} as this class gets
    ///     (de)serialized to and from the configExt_register.xml file.<br />
    ///     Without it we would get an error during both serialization and deserialization.<br /><br />
    ///     For easy access to the list, please use <see cref="RegisterContent" />. <br />
    ///     So, to access an individual register entry in this list, we can access it like this (as an example):<br />
    ///     <code>
    /// RegisterContent registerContent = Toc.RegisterToc[0];
    ///         </code>
    ///     We can also easily loop through each of the entries like this (as an example):<br />
    ///     <code>
    /// foreach (RegisterContent registerContent in Toc.RegisterToc)
    ///         </code>
    /// </summary>
    public List<RegisterContent> RegisterToc { get; set; }

    /// <summary>
    ///     Initializes a new instance of the Toc class.
    /// </summary>
    public Toc()
    {
        // The parameterless constructor is what the XML serializer uses; initialising the list
        // here means deserialized instances never carry a null RegisterToc even when the file has
        // no entries.
        RegisterToc = [];
    }

    /// <summary>
    ///     Initializes a new instance of the Toc class.
    /// </summary>
    /// <param name="structureType">The structure type (<see cref="StructureType"/>).</param>
    public Toc(StructureType structureType)
    {
        // StructureType is set before the list so the object is fully identified once construction
        // ends; the list always starts empty regardless of type.
        StructureType = structureType;
        RegisterToc = [];
    }
}
