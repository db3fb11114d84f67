/*
 * FTP or SMB transfer; Ftp and PASSIVE both alias value 0.
 */
namespace Evdanor.Models.Enums
{
    public enum FileTransferMode
    {
        TransferMode_FTP = 0,
        TransferMode_SMB = 1,
        Ftp = TransferMode_FTP,
        PASSIVE = TransferMode_FTP,
    }
}
