/*
 * Levels ordered Low < Medium < High by value; 0 means not classified.
 */
namespace Evdanor.Models.Enums
{
    public enum ClassificationThreshold
    {
        NotClassified = 0,
        Low = 1,
        Medium = 2,
        High = 3
    }
}
