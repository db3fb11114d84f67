/*
 * Holds a single completion percentage as an integer.
 */
namespace Evdanor.Models.Models.Progress;

public class ProgressModel
{
    public int PercentageComplete { get; set; }
}
