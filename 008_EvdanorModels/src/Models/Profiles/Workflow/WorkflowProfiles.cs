/*
 * Groups input, processing and output profiles in three lists that start empty.
 */
using System.Collections.Generic;

namespace Evdanor.Models.Models.Profiles.Workflow;

public class WorkflowProfiles
{
    public List<InputProfile> InputProfiles { get; set; }
    public List<ProcessingProfile> ProcessingProfiles { get; set; }
    public List<OutputProfile> OutputProfiles { get; set; }

    public WorkflowProfiles()
    {
        InputProfiles = [];
        ProcessingProfiles = [];
        OutputProfiles = [];
    }

    public override string ToString()
    {
        // Output is a header plus one indented line per profile, in the order input, processing,
        // output. One input profile with Id 1 gives "WorkflowProfiles:\n  - TwainInputProfile -
        // Id: '1', ...". A null list makes the loop throw.
        var msg = "WorkflowProfiles:";

        foreach (var inputProfile in InputProfiles)
        {
            msg += $"\n  - {inputProfile}";
        }

        foreach (var processingProfile in ProcessingProfiles)
        {
            msg += $"\n  - {processingProfile}";
        }

        foreach (var outputProfile in OutputProfiles)
        {
            msg += $"\n  - {outputProfile}";
        }

        return msg;
    }
}
