/*
 * Workflow profile for processing, with text alignment and deskew flags and two integer OCR
 * settings. Its constructors set the inherited Id, Name and Description directly, and any they
 * omit stay null or 0.
 */
namespace Evdanor.Models.Models.Profiles.Workflow;

public class ProcessingProfile : WorkflowProfile
{
    public bool AlignText { get; set; }
    public bool Deskew { get; set; }
    public int OcrSettingsProfileAlignDeskew { get; set; }
    public int OcrSettingsProfileBlankPageDetection { get; set; }

    public ProcessingProfile()
    {
    }
    
    public ProcessingProfile(int id)
    {
        Id = id;
    }

    public ProcessingProfile(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public ProcessingProfile(int id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }

   
    public override string ToString()
    {
        // The two integer OCR settings, Name and Description are left out.
        return $"ProcessingProfile - Id: '{Id}', {nameof(AlignText)}: {AlignText}, {nameof(Deskew)}: {Deskew}";
    }

}
