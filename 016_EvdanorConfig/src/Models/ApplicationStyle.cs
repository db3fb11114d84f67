/*
 * Appearance and context data: primary and dark colors, letter color, logo file name, customer
 * link, title, and an AppContext that starts as Undefined.
 */
namespace Evdanor.Config.Models
{
    public class ApplicationStyle
    {
        public string? PrimaryColor { get; set; }

        public string? PrimaryColorDark { get; set; }

        public string? LetterColor { get; set; }

        public string? LogoFileName { get; set; }

        public AppContext AppContext { get; set; } = AppContext.Undefined;

        public string? CustomerUrl { get; set; }

        public string? Title { get; set; }
    }
}
