/*
 * Lets a register carry a DatevDmsQrJson value alongside a DatevDmsWorkflowTargetSettings value;
 * both are settable.
 */
using Evdanor.Models.Common.Workflow;
using Evdanor.Models.Models.Workflow.TargetSettings;

namespace Evdanor.Models.Interfaces.Register
{
    public interface IDatevDmsQrJson
    {
        #region Poperties
        DatevDmsQrJson DatevDmsQrJson { get; set; }
        DatevDmsWorkflowTargetSettings DatevDmsWorkflowTargetSettings { get; set; }
        #endregion
    }
}
