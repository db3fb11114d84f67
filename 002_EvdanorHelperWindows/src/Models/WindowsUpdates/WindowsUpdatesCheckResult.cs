/*
 * Groups a list of found updates with counts, total size and a reboot flag. These values are set
 * by the caller and are not derived from the list.
 */
namespace Evdanor.Helper.Windows.Models.WindowsUpdates
{
    public class WindowsUpdatesCheckResult
    {
        /// <summary>
        /// Starts empty rather than null, so ToString can read Count unless a caller sets it to
        /// null.
        /// </summary>
        public List<WindowsUpdateInfo> WindowsUpdates { get; set; } = new List<WindowsUpdateInfo>();
        public int MandatoryUpdates { get; set; }
        public int OptionalUpdates { get; set; }
        public long UpdatesTotalSize { get; set; }
        public bool RebootRequired { get; set; }

        public override string ToString()
        {
            return $"WindowsUpdatesCheckResult - MandatoryUpdates: {MandatoryUpdates}, OptionalUpdates: {OptionalUpdates}, UpdatesTotalSize: {UpdatesTotalSize}, RebootRequired: {RebootRequired}, WindowsUpdates: {WindowsUpdates.Count}";
        }
    }
}
