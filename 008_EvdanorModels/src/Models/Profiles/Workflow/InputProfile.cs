/*
 * Abstract input profile without members of its own.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;
using Evdanor.Models.Enums;
using Evdanor.Models.Models.Profiles.Workflow.Input;

namespace Evdanor.Models.Models.Profiles.Workflow;

/// <summary>
/// XmlInclude registers TwainInputProfile so XmlSerializer can handle it where InputProfile is
/// declared.
/// </summary>
[XmlInclude(typeof(TwainInputProfile))]
public abstract class InputProfile : WorkflowProfile;
