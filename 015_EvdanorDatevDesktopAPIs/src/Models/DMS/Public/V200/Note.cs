using System.Text;

namespace Evdanor.Datev.DesktopAPIs.Models.DMS.Public.V200
{
    /// <summary>
    /// Model for a note; Popup is never null after construction.
    /// </summary>
    public class Note
    {
        /// <summary>
        /// An explicit null for popup becomes false, the same as leaving it out.
        /// </summary>
        public Note(
            string? text = default,
            bool? popup = false
        )
        {
            this.Text = text;
            // use default value if no "popup" provided
            this.Popup = popup ?? false;
        }

        public string? Text { get; set; }

        /// <summary>
        /// Gets or Sets Popup
        /// </summary>
        public bool? Popup { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Note {\n");
            sb.Append("  Text: ").Append(Text).Append("\n");
            sb.Append("  Popup: ").Append(Popup).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
    }
}
