/*
 * Container for OCR and document settings profiles. Both lists start empty instead of null.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Models.Profiles.Settings;

public class SettingsProfiles
{
    public List<OcrSettingsProfile> OcrSettingsProfiles { get; set; }
    public List<DocumentSettingsProfile> DocumentSettingsProfiles { get; set; }

    public SettingsProfiles()
    {
        OcrSettingsProfiles = [];
        DocumentSettingsProfiles = [];
    }
}
