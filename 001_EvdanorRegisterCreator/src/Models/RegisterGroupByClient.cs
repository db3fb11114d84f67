using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a register group filtered by client people.
/// </summary>
public class RegisterGroupByClient
{
    /// <summary>
    /// Gets or sets the name of the client.
    /// </summary>
    public string ClientName { get; set; }

    /// <summary>
    /// Gets or sets the list of register groups by year. (<see cref="RegisterGroupByYear"/>).
    /// </summary>
    public List<RegisterGroupByYear> RegisterGroupByYear { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="RegisterGroupByClient"/> class.
    /// </summary>
    public RegisterGroupByClient()
    {
        // Starts with an empty year list, so callers can add years directly; the property name
        // equals its element type name.
        RegisterGroupByYear = [];
    }
}
