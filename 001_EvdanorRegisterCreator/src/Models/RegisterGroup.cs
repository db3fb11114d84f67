using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a group of register pages.
/// </summary>
public class RegisterGroup
{
    /// <summary>
    ///     Gets or sets the client name associated with the register group.
    /// </summary>
    public string ClientName { get; set; }

    /// <summary>
    ///     Gets or sets the register pages associated with the register group.
    /// </summary>
    public List<RegisterPage> RegisterPages { get; set; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="RegisterGroup" /> class.
    /// </summary>
    public RegisterGroup()
    {
        // The list starts empty, so code can add pages without a null check; ClientName stays null
        // until set.
        RegisterPages = [];
    }
}
