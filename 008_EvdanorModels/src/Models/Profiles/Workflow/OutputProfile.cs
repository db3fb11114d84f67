/*
 * Workflow profile for output, with one integer setting for document generation. Its constructors
 * take zero to three arguments and assign the inherited Id, Name and Description directly. Omitted
 * ones stay null or 0.
 */
namespace Evdanor.Models.Models.Profiles.Workflow;

public class OutputProfile : WorkflowProfile
{
    public int OcrSettingsProfileDocumentGeneration { get; set; }
    
    
    public OutputProfile()
    {
    }

    public OutputProfile(int id)
    {
        Id = id;
    }

    public OutputProfile(int id, string name)
    {
        Id = id;
        Name = name;
    }

    public OutputProfile(int id, string name, string description)
    {
        Id = id;
        Name = name;
        Description = description;
    }
    
    public override string ToString()
    {
        // Only the Id is printed.
        return $"OutputProfile - Id: '{Id}'";
    }

}
