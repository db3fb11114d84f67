/*
 * Exposes a read-only flag telling whether a register has multiple targets.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface IMultipleTargets
    {
        #region Properties
        bool HasMultipleTargets { get; }
        #endregion
    }
}
