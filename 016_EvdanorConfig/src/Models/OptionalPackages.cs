/*
 * A single flag, false by default like any bool property.
 */
namespace Evdanor.Config.Models
{
    public class OptionalPackages
    {
        public bool IsDatevSecurityPackageRequired { get; set; }
    }
}
