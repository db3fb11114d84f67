/*
 * Holds one search text and its replacement; the parameterless constructor leaves both null so
 * they can be set later.
 */
namespace Evdanor.Helper.Models
{
    public class FilenameReplacement
    {
        public string Search { get; set; }
        public string Replace { get; set; }
        public FilenameReplacement()
        {
                
        }

        public FilenameReplacement(string search, string replace)
        {
            this.Search = search;
            this.Replace = replace;
        }
    }
}
