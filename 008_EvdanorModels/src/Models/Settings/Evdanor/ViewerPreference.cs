/*
 * One viewer preference entry: its key, whether it is on, and a display name.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Settings.Evdanor;

public class ViewerPreference
{
    public PdfViewerPreferenceConfig Preference { get; set; }
    public bool IsEnabled { get; set; }
    public string Name { get; set; }

    public override string ToString()
    {
        // The Preference key is not included.
        return $"ViewerPreference - {nameof(IsEnabled)}: {IsEnabled}, {nameof(Name)}: '{Name}'";
    }
}
