namespace Evdanor.Helper.Windows.Models.Enums
{
    /// <summary>
    /// Indicates the window state to use when the process is started.
    /// </summary>
    public enum PowerShellWindowStyle
    {
        /// <summary>
        /// Use window style that Powershell gives for the process
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// The window is in normal state.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// The window is main minimized.
        /// </summary>
        Minimized = 2,

        /// <summary>
        /// The window is in maximized state.
        /// </summary>
        Maximized = 3,

        /// <summary>
        /// The window is in hidden state.
        /// </summary>
        Hidden = 4
    }
}
