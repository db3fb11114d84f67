/*
 * Result of an update check. The four nested objects start as empty instances, so ToString can
 * read ReleaseNotes.ReleaseNoteItems.Count. ToString prints UpdateInfos under the label
 * UpdateVersion and reports only the release note count.
 */
namespace Evdanor.Models.Models.Api.EvdanorApiDTOs
{
    public class UpdateCheckResult
    {
        public bool IsUpdateAvailable { get; set; }

        public UpdateInfos UpdateInfos { get; set; } = new UpdateInfos();

        public UpdateSettings UpdateSettings { get; set; } = new UpdateSettings();

        public DownloadFile DownloadFile { get; set; } = new DownloadFile();

        public ReleaseNotes ReleaseNotes { get; set; } = new ReleaseNotes();

        public override string ToString()
        {
            return $"UpdateCheckResult - IsUpdateAvailable: {IsUpdateAvailable}, UpdateVersion: {UpdateInfos}, DownloadFile: {DownloadFile}, ReleaseNotes: {ReleaseNotes.ReleaseNoteItems.Count}";
        }
    }
}
