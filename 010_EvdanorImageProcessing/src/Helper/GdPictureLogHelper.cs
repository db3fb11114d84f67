/*
 * Writes one log entry per GdPicture status. OK is logged at debug level unless logOnlyFailed is
 * set, and any other status is logged as a warning together with its value.
 */
using GdPicture14;
using Evdanor.Logging.Interfaces;

namespace Evdanor.ImageProcessing.Helper;

public static class GdPictureLogHelper
{
    public static void LogStatus(ILogger _log, GdPictureStatus gdPictureStatus, string method, bool logOnlyFailed = false)
    {
        if (gdPictureStatus == GdPictureStatus.OK)
        {
            if (!logOnlyFailed)
            {
                _log.Debug($"{method} succeeded.");
            }
        }
        else
        {
            _log.Warn($"{method} failed! - status: {gdPictureStatus}");
        }
    }
}
