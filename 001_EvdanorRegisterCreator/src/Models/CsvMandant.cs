namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a client information object created in CsvMandant.
/// </summary>
public class CsvMandant
{
    /// <summary>
    ///     Represents the name of the CsvMandant.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    ///     Represents the number associated with the CsvMandant.
    /// </summary>
    public string Number { get; set; }
}
