using Evdanor.RegisterCreator.Models.Enums;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a custom value used by structures.
/// </summary>
public class CustomValue
{
    /// <summary>
    ///     Represents the type of a custom value used by structures.
    /// </summary>
    public CustomValueType Type { get; set; }

    /// <summary>
    ///     Gets or sets the value associated with the CustomValue.
    /// </summary>
    public string Value { get; set; }

    #region constructors
    /// <summary>
    ///     Represents a custom value used by structures (default constructor).
    /// </summary>
    public CustomValue()
    {
        
    }

    /// <summary>
    ///     Represents a custom value used by structures.
    /// </summary>
    /// <param name="type">The entry information type (<see cref="CustomValueType"/>).</param>
    /// <param name="value">The entry information value (<see cref="Value"/>).</param>
    public CustomValue(CustomValueType type, string value)
    {
        // Value is stored as given, including null or empty; ToString wraps it in quotes, so an
        // empty value shows as two adjacent quotes.
        Type = type;
        Value = value;
    }
    #endregion

    /// <summary>
    ///     Returns a string representation of the attributes and properties of the CustomValue.
    /// </summary>
    /// <returns>A string representation of the attributes and properties of the CustomValue.</returns>
    public override string ToString()
    {
        // The Type enum is rendered by name, or as its number when the value is not a defined
        // member.
        return $"CustomValue - Type: '{Type}', Value: '{Value}'";
    }
}
