using Evdanor.IndexCreator.Models.Settings;
using Evdanor.RegisterCreator.Models.Settings;

namespace Evdanor.IndexCreator.Models;

/// <summary>
/// Root of evdanor.IndexCreator_config.xml. Every section starts with its defaults, so a new or
/// partly written file never yields a null section.
/// </summary>
public class IndexCreatorConfigSettings
{
    public LicenseSettings LicenseSettings { get; set; } = new LicenseSettings();

    public ProgramSettings ProgramSettings { get; set; } = new ProgramSettings();

    public DatevSettings DatevSettings { get; set; } = new DatevSettings();

    public RegisterSettings RegisterSettings { get; set; } = new RegisterSettings();

    public PdfSettings PdfSettings { get; set; } = new PdfSettings();

    public AgendaSettings AgendaSettings { get; set; } = new AgendaSettings();
}
