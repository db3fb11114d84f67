/*
 * Base for named settings profiles with an id, name and description.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace Evdanor.Models.Models.Profiles.Settings;

/// <summary>
/// These attributes let XmlSerializer and DataContractSerializer read and write either subclass
/// wherever SettingsProfile is the declared type.
/// </summary>
[XmlInclude(typeof(OcrSettingsProfile))]
[KnownType(typeof(OcrSettingsProfile))]
[XmlInclude(typeof(DocumentSettingsProfile))]
[KnownType(typeof(DocumentSettingsProfile))]
public class SettingsProfile
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }

    protected SettingsProfile()
    {
        
    }
    
    public SettingsProfile(int id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }
}
