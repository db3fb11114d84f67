/*
 * Gives a register a settable client number, held as a string.
 */
namespace Evdanor.Models.Interfaces.Register
{
    public interface IClientNumber
    {
        #region Properties

        string ClientNumber { get; set; }

        #endregion
    }
}
