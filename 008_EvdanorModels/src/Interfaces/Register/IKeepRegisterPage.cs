/*
 * Exposes a read-only flag telling whether the register page is kept.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface IKeepRegisterPage
    {
        #region Properties
        bool KeepRegisterPage { get; }
        #endregion
    }
}
