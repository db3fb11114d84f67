/*
 * Checks whether a page image is blank with GdPicture's IsBlank, working either on an image the
 * caller already holds or on one loaded from a file path. Both overloads set isBlank and write
 * GdPicture's computed confidence back through the ref argument. They then pass the call's status
 * to HandleGdPictureStatus from GdPictureInit and return true only when that status is OK.
 */
using Evdanor.ImageProcessing.Interfaces;
using Evdanor.Logging.Interfaces;
using GdPicture14;
using Evdanor.Logging.Models.Enums;

namespace Evdanor.ImageProcessing.Processing
{
    public class BlankPageDetection : GdPictureInit, IBlankPageDetection
    {
        private readonly ILogger _log;
        public BlankPageDetection(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Works on the caller's imaging instance and image, which are neither loaded nor released
        /// here, so the caller keeps ownership of imageId.
        /// </summary>
        public bool ProcessBlankPageDetection(GdPictureImaging gdPictureImaging, int imageId, float blankPageConfidence, out bool isBlank, ref float computedBlankPageConfidence, bool accountForMargins = true, bool accountForPunchHoles = true)
        {
            _log.FileProcessing($"ProcessBlankPageDetection()", LogLevel.Verbose);

            isBlank = gdPictureImaging.IsBlank(imageId, blankPageConfidence, accountForMargins, accountForPunchHoles, ref computedBlankPageConfidence);

            var status = gdPictureImaging.GetStat();
            HandleGdPictureStatus("ProcessBlankPageDetection- IsBlank", status, imageId);

            return status == GdPictureStatus.OK;
        }

        public bool ProcessBlankPageDetection(string file, float blankPageConfidence, out bool isBlank, ref float computedBlankPageConfidence, bool accountForMargins = true, bool accountForPunchHoles = true)
        {
            _log.FileProcessing($"ProcessBlankPageDetection( file: '{file}' )", LogLevel.Verbose);

            using (var gdPicture = new GdPictureImaging())
            {
                // Create an image from a file
                int imageId = gdPicture.CreateGdPictureImageFromFile(file);

                isBlank = gdPicture.IsBlank(imageId, blankPageConfidence, accountForMargins, accountForPunchHoles, ref computedBlankPageConfidence);

                // The status is read straight after IsBlank and before the release below, so it
                // reports the blank check and not the release.
                var status = gdPicture.GetStat();
                HandleGdPictureStatus("ProcessBlankPageDetection - IsBlank", status, imageId);
                // Free the GdPicture image ressource
                gdPicture.ReleaseGdPictureImage(imageId);

                return status == GdPictureStatus.OK;
            }
        }
    }
}
