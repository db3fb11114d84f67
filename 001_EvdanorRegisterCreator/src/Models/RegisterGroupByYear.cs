using System.Collections.Generic;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a register group filtered by the taxable year of people.
/// </summary>
public class RegisterGroupByYear
{
    /// <summary>
    ///     Gets or sets the client name associated with the register group.
    /// </summary>
    public string ClientName { get; set; }

    /// <summary>
    ///     Gets or sets the tax year associated with the register group.
    /// </summary>
    public string TaxYear { get; set; }

    /// <summary>
    ///     Gets or sets the register pages associated with the register group. (<see cref="RegisterPage"/>).
    /// </summary>
    public List<RegisterPage> RegisterPages { get; set; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="RegisterGroupByYear" /> class.
    /// </summary>
    public RegisterGroupByYear()
    {
        // An empty page list means a year group with no pages is still a valid object; ClientName
        // and TaxYear remain null until set.
        RegisterPages = [];
    }
}
