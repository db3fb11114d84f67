/*
 * SettingsProfile subclass that adds no members. Its constructors only pass id, name and
 * description to the base.
 */
namespace Evdanor.Models.Models.Profiles.Settings;

public class DocumentSettingsProfile : SettingsProfile
{
    public DocumentSettingsProfile()
    {
    }

    public DocumentSettingsProfile(int id, string name, string description) : base(id, name, description)
    {
    }
}
