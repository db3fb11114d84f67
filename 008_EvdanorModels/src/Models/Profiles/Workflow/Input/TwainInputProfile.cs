/*
 * TWAIN input profile adding automatic rotation and deskew flags.
 */
using Evdanor.Models.Enums;

namespace Evdanor.Models.Models.Profiles.Workflow.Input;

public class TwainInputProfile : InputProfile
{
    public bool AutoRotate { get; set; }
    public bool AutoDeskew { get; set; }

    
    public TwainInputProfile()
    {
    }
    
    /// <summary>
    /// Each constructor sets only the inherited properties it takes. Any it omits stay null or 0.
    /// </summary>
    public TwainInputProfile(int id)
    {
        Id = id;
    }

    public TwainInputProfile(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public TwainInputProfile(int id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }

    public override string ToString()
    {
        // Name and Description are not part of this text.
        return $"TwainInputProfile - Id: '{Id}', {nameof(AutoDeskew)}: {AutoDeskew}, {nameof(AutoRotate)}: {AutoRotate}";
    }

}
