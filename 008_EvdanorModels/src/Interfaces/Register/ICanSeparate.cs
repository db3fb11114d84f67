/*
 * Exposes a read-only flag telling whether a register can separate.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface ICanSeparate
    {
        #region Properties
        bool CanSeparate { get; }
        #endregion
    }
}
