/*
 * Exposes a settable flag telling whether a register uses a custom filename.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface ICustomFilename
    {
        #region Properties
        bool HasCustomFilename { get; set; }
        #endregion
    }
}
