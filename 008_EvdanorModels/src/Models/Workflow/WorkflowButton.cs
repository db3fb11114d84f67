namespace Evdanor.Models.Models.Workflow
{
    /// <summary>
    /// The workflow button shown by 009's two-state and three-state workflow button controls
    /// (their WorkflowButtonProperty). No code reads a member of it yet.
    /// </summary>
    public class WorkflowButton
    {
    }
}
