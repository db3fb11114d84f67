using Evdanor.Models.Common.Workflow;

namespace Evdanor.Models.Interfaces.Register
{
    /// <summary>
    /// Register that carries the data read from a Ixvaria Datev QR code.
    /// </summary>
    public interface IIxvariaDatevQr
    {
        #region Properties
        IxvariaDatevQr IxvariaDatevQr { get; set; }
        #endregion
    }
}
