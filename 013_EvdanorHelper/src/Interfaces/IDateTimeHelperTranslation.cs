/*
 * Supplies the singular forms (Year to Second) and plural forms (Years to Seconds) of each unit,
 * plus the words Now, Yesterday and Today. Every property is settable, so a caller can fill them
 * with its own wording.
 */
namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// The unit words DateTimeHelper puts into its "time since" texts.
    /// </summary>
    public interface IDateTimeHelperTranslation
    {
        string Year { get; set; }
        string Month { get; set; }
        string Week { get; set; }
        string Day { get; set; }
        string Hour { get; set; }
        string Minute { get; set; }
        string Second { get; set; }

        string Years { get; set; }
        string Months { get; set; }
        string Weeks { get; set; }
        string Days { get; set; }
        string Hours { get; set; }
        string Minutes { get; set; }
        string Seconds { get; set; }

        string Now { get; set; }
        string Yesterday { get; set; }
        string Today { get; set; }
    }
}
