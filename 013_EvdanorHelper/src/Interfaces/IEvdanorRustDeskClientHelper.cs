namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Locates the RustDesk client, reads and sets its id, password and config, and reports the id
    /// to the Evdanor API.
    /// </summary>
    public interface IEvdanorRustDeskClientHelper
    {
        /// <summary>
        /// Gibt den Programmpfad zu RustDesk Client zurück/ ansonsten null, wenn RustDesk Client nicht gefunden wurde
        /// </summary>
        string? GetRustDeskClientExe();

        /// <summary>
        /// Prüft, ob RustDeskClient installiert ist
        /// </summary>
        bool IsInstalled();

        /// <summary>
        /// Liest die Client-ID (= RustDesk ID) aus dem Client aus
        /// </summary>
        bool TryGetRustDeskClientId(out string clientId);

        /// <summary>
        /// Setzt das Passwort vom RustDesk Client
        /// </summary>
        bool TrySetRustDeskClientPassword(string clientPassword);

        /// <summary>
        /// Setzt für den RustDesk Client die Konfiguration (bei neuer Installation zur Übernahme der Anwendereinstellungen)
        /// </summary>
        bool TrySetRustDeskClientConfig(string configString);

        /// <summary>
        /// Sendet die Client-ID (= RustDesk ID) an die Evdanor API, damit diese pro Gerät auswertbar ist
        /// </summary>
        Task<bool> TrySendRustDeskClientIdToApiAsync(string hardwareId, string activationCode, string clientId);
    }
}
