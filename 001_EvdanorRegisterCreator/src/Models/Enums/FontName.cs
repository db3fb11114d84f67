/*
 * Font choices: a standard font or Raleway.
 */
namespace Evdanor.RegisterCreator.Models.Enums
{
    public enum FontName
    {
        Standard,
        Raleway
    }
}
