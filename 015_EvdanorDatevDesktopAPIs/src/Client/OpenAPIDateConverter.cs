using Newtonsoft.Json.Converters;

namespace Evdanor.Datev.DesktopAPIs.Client
{
    /// <summary>
    /// Reads and writes date-only JSON values ("yyyy-MM-dd").
    /// </summary>
    public class OpenAPIDateConverter : IsoDateTimeConverter
    {
        public OpenAPIDateConverter()
        {
            DateTimeFormat = "yyyy-MM-dd";
        }
    }
}
