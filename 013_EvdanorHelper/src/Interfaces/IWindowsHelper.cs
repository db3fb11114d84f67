/*
 * Restarts, logs off or shuts down Windows; timeouts default to 5.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IWindowsHelper
    {
        void Restart(int timeout = 5);
        void LogOff();
        void Shutdown(int timeout = 5);
    }
}
