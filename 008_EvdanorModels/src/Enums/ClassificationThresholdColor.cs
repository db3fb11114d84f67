/*
 * Same names and values as ClassificationThreshold, so a cast maps each level across.
 */
namespace Evdanor.Models.Enums
{
    public enum ClassificationThresholdColor
    {
        NotClassified = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
