/*
 * Extends the transfer target with a profile name for agenda transfers.
 */
namespace Evdanor.Models.Common.Transfer;

public class AgendaSetting : TargetPath
{
    public string Profile { get; set; }
}
