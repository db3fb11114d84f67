namespace Evdanor.Helper.Interfaces
{
    public interface IDeviceInformationDetector
    {
        /// <summary>
        /// The Windows version name (e.g. "22H2"), empty when it cannot be read.
        /// </summary>
        string GetWindowsVersion();
    }
}
