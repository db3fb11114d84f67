/*
 * SettingsProfile subclass that attaches one OcrSettings to the inherited id, name and
 * description. The parameterless constructor leaves OcrSettings null.
 */
using Evdanor.Models.Models.Settings.Evdanor;

namespace Evdanor.Models.Models.Profiles.Settings;

public class OcrSettingsProfile : SettingsProfile
{
    public OcrSettings OcrSettings { get; set; }

    public OcrSettingsProfile()
    {
    }

    public OcrSettingsProfile(int id, string name, string description, OcrSettings ocrSettings) : base(id, name,
        description)
    {
        OcrSettings = ocrSettings;
    }
}
