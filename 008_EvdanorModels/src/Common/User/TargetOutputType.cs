namespace Evdanor.Models.Common.User
{
    /// <summary>
    /// Numbering differs from TargetType: FTP is 2 here and 4 there, so casting mismatches.
    /// </summary>
    public enum TargetOutputType
    {
        UO      = 0, // DATEV RZ (Cloud)
        SMB     = 1, // Netzwerkfreigabe
        FTP     = 2, // FTP-Server
        Folder  = 3, // Lokaler Ordner
        Email   = 4, // Mail-Adresse
        MyTaxes      = 5, // DATEV 'MyTaxes' Export
        DatevDms     = 6,
        Agenda       = 7,
        EmailReceiver = 8,
        Belegebox   = 9,
        Personnel = 10,
        OneDrive = 11,
        DatevUo = UO,
        Smb = SMB,
        Ftp = FTP,
    }
}
