/*
 * Abstract base for workflow profiles with id, name and description. XmlInclude registers all
 * three subclasses for XmlSerializer.
 */
using System.Xml.Serialization;

namespace Evdanor.Models.Models.Profiles.Workflow;

[XmlInclude(typeof(ProcessingProfile))]
[XmlInclude(typeof(OutputProfile))]
[XmlInclude(typeof(InputProfile))]
public abstract class WorkflowProfile
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
