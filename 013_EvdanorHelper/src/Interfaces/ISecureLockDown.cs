namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Toggles a fixed set of permissions as a whole, never single ones.
    /// </summary>
    public interface ISecureLockDown
    {
        /// <summary>
        /// Aktiviert alle Berechtigungen
        /// </summary>
        bool Allow();

        /// <summary>
        /// Deaktiviert alle Berechtigungen
        /// </summary>
        bool Disallow();
    }
}
