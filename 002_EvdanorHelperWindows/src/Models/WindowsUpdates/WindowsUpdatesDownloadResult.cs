/*
 * Holds two result values of a download step, both as text.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public class WindowsUpdatesDownloadResult
    {
        public string ResultCode { get; set; }
        public string HResult { get; set; }
    }
}
