using System.Xml.Serialization;

namespace Evdanor.RegisterCreator.Models;

/// <summary>
///     Represents a single register content with its properties such as internal ID, register name,
///     display register name, and markup text.<br />
///     The register name is used for managing a register structure's available registers within the appropriate configuration
///     file.<br />
///     The display register name is the text being shown within the index (toc) in app printed registers/
///     hyperlinks.
/// </summary>
public class RegisterContent
{
    /// <summary>
    ///     The internal ID to be used for the register.<br />
    ///     This is not saved to the configExt_register.xml file.<br />
    ///     For this reason we can use an underscore here instead of a comma, so that we do not need to replace commas during
    ///     display for some structures.
    /// </summary>
    [XmlIgnore]
    public string RegisterId { get; set; }
    /// <summary>
    ///     The name of the register to be used or show.
    /// </summary>
    public string RegisterName { get; set; }
    /// <summary>
    ///     The designated name of the register to be used on the printed register bands or hyperlinks.
    /// </summary>
    public string DisplayRegisterName { get; set; }
    /// <summary>
    ///     The custom markup text to be shown within the T.O.C (enumeration).
    /// </summary>
    public string MarkupText { get; set; }

    #region constructors
    /// <summary>
    ///     Represents a single register content with its properties (default constructor).
    /// </summary>
    public RegisterContent()
    {
    }

    /// <summary>
    ///     Represents a single register content with its properties.<br />
    ///     This variant bypasses the internal ID in favor of simplification.
    /// </summary>
    /// <param name="registerName">The name of the register to be used or show.</param>
    /// <param name="displayRegisterName">The designated name of the register to be used on the printed register bands or hyperlinks.</param>
    /// <param name="markupText">The custom markup text to be shown within the T.O.C (enumeration).</param>
    public RegisterContent(string registerName, string displayRegisterName, string markupText)
    {
        // RegisterId stays null with this overload; since it is XmlIgnore it is also null after
        // deserialization, so code keying on it must handle null.
        RegisterName = registerName;
        DisplayRegisterName = displayRegisterName;
        MarkupText = markupText;
    }

    /// <summary>
    ///     Represents a single register content with its properties.<br />
    ///     This is the full variant of this constructor.
    /// </summary>
    /// <param name="registerId">The internal ID to be used for the register.</param>
    /// <param name="registerName">The name of the register to be used or show.</param>
    /// <param name="displayRegisterName">The designated name of the register to be used on the printed register bands or hyperlinks.</param>
    /// <param name="markupText">The custom markup text to be shown within the T.O.C (enumeration).</param>
    public RegisterContent(string registerId, string registerName, string displayRegisterName, string markupText)
    {
        // Only this overload sets RegisterId, and because RegisterId is not serialized, the value
        // survives only in memory.
        RegisterId = registerId;
        RegisterName = registerName;
        DisplayRegisterName = displayRegisterName;
        MarkupText = markupText;
    }
    #endregion
}
