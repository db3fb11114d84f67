/*
 * Gets the Windows NTP server name as a string.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IWindowsNtpHelper
    {
        string GetWindowsNtpServer();
    }
}
