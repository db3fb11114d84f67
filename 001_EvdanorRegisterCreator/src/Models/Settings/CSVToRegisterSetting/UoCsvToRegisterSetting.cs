namespace Evdanor.RegisterCreator.Models.Settings.CSVToRegisterSetting;

/// <summary>
///     Represents the CSV to register setting for Unternehmer Online, derived from the base CSVToRegisterSetting.
///     Includes properties for the width and height of the PDF page, the position and size of a tab index and a tab
///     text parameters (these are printed on the first page of a register).
///     Additionally, it provides properties for configuring the TAB text size, TAB width, and text indicators for one,
///     two and three letter register indexes.
/// </summary>
public class UoCsvToRegisterSetting : CSVToRegisterSetting
{
}
