using Evdanor.Models.Common.Workflow;

namespace Evdanor.Models.Interfaces.Register
{
    /// <summary>
    /// Register that carries the data read from a Renlelia QR code.
    /// </summary>
    public interface IRenleliaQrInfo
    {
        #region Properties
        RenleliaQrInfo RenleliaQrInfo { get; set; }
        #endregion
    }
}
