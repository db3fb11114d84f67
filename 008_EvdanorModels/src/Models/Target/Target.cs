/*
 * Names a target and gives its kind as a WorkflowTypes.Target value.
 */
using System;

namespace Evdanor.Models.Models.Target
{
    public class Target {
        public string Name { get; set; }
        public Workflow.WorkflowTypes.Target TargetNameType { get; set; }

        public enum Type
        {
            DatevUO = 0,
        }
    }
}
