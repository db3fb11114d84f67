/*
 * Nests target settings three levels deep, with each constructor creating the next level. As a
 * result, TargetSettings.DatevSettings.MyTaxesSettings is reachable on a new instance, with
 * LastMyTaxYear at 0.
 */
namespace Evdanor.Config.Models
{
    public class TargetSettings
    {
        public DatevSettings DatevSettings { get; set; }


        public TargetSettings()
        {
            DatevSettings = new DatevSettings();
        }
    }

    public class DatevSettings
    {
        public DatevMyTaxSettings MyTaxesSettings { get; set; }


        public DatevSettings()
        {
            MyTaxesSettings = new DatevMyTaxSettings();
        }
    }

    public class DatevMyTaxSettings
    {
        public int LastMyTaxYear { get; set; }
    }
}
