namespace Evdanor.Helper.Interfaces
{
    /// <summary>
    /// Detects only the ShareFile pre-automation folder; it does not check that the program inside
    /// can run.
    /// </summary>
    public interface IShareFileHelper
    {
        /// <summary>
        /// Prüfung, ob die ShareFile Vorautomatisierung installiert ist, indem der Programmordner gesucht wird
        /// </summary>
        bool CheckShareFileExists();
    }
}
